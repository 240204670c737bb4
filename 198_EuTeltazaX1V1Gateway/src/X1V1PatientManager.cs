/*
 * Gives access to a patient registry service, called with HL7 messages inside SOAP, plus an
 * optional local copy of the registry and a dictionaries database. FindPatients picks the remote
 * service, the local copy or both according to CurrentAccessStrategy, and can then add dictionary
 * descriptions to the results. Insert and update send HL7 first, then mirror the change into the
 * local tables together with a log row in one transaction; under a fallback strategy a failed send
 * leads to a local-only write and a Warning exception. Synchronization and identifier conversion
 * build on FindPatients and force the shared CurrentAccessStrategy field to X1V1Only for the
 * length of each remote lookup. Local writes from insert, update and synchronization are refused
 * while ModifyUser or ModifySource is empty.
 */
using System;
using System.Xml;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using It.Eim.Logging;
using Eu.Teltaza.X1V1Gateway.DAL;
using Eu.Teltaza.X1V1Gateway.Resources;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Questa classe prevede l'accesso ai servizi esposti su X1V1 nell'ambito del Patient Manager (IIA) 
    /// e a tutte le funzionalità previste dagli stessi.
    /// (operazioni di "Inquiry": ricerca di assistiti)
    /// e  operazioni di "Synchronization" (clonazione singole anagrafiche su DB locale)
    /// 
    /// Le operazioni di Inquiry possono essere eseguite secondo precise strategie, che possono ad esempio
    /// prevedere comportamenti in caso di indisponibilità dei servizi centrali.
    /// (Ad es. ricerca su DB locale se determinte condizioni sul network non consentono di raggiungere i WS).
    /// </summary>
    public class X1V1PatientManager : X1V1GatewayClientBase
    {
        /// <summary>
        /// Se specificato effettua i filtri delle operazioni di ricerca e l'operazione di inserimento 
        /// anche sulla source-application, oltre agli altri dati di routing.
        /// ATTENZIONE: il valore di default è "LHA", specificatamente previsto per l'utilizzo 
        /// con i web service che necessitano della source-application per implementare il routing dei messaggi
        /// (la source-application stessa avrà valore "" negli altri campi di routing).
        /// </summary>
        public string LHAAssigningAuthority;
        /// <summary>
        /// Se specificato effettua i filtri delle operazioni di ricerca e l'operazione di inserimento 
        /// anche sull'IdMasterAssigningAuthority, che sarà la target-application del messaggio.
        /// ATTENZIONE: va specificato a seconda dei servizi utilizzati, e lasciato stringa vuota solo in casi specifici.
        /// </summary>
        public string IdMasterAssigningAuthority;
        /// <summary>
        /// Se specificato, provvede a richiedere l'inserimento dell'identificativo regionale nella query all'Anagrafe Centrale
        /// </summary>
        public string IdRegionaleAssigningAuthority;

        #region HL7 2.5
        /// <summary>
        /// Turns an XML-encoded HL7 query reply into a patient list, one X1V1Patient for each
        /// RSP_K21.QUERY_RESPONSE element at any depth under the root. FindPatientsOnX1V1 calls it
        /// only for HL7v23 replies; other versions are parsed by Hl7Helper.GetPatientList. Elements
        /// are matched by local-name(), so namespace prefixes in the reply do not matter. A reply
        /// with no matching element gives an empty list, not an error. Any exception, including
        /// malformed XML, comes out as an Error/Internal X1V1GatewayException that carries the
        /// parse-error resource text and the original exception.
        /// </summary>
        private X1V1PatientList Parse_RSPK21_Response(string ResponseMessage)
        {
            X1V1PatientList retList = new X1V1PatientList();

            XmlDocument d = new XmlDocument();

            try
            {
                d.LoadXml(ResponseMessage);

                XmlNodeList m = d.DocumentElement.SelectNodes(".//*[local-name()='RSP_K21.QUERY_RESPONSE']");

                // SelectNodes gives an empty list when nothing matches, so in practice Count alone
                // decides whether any patient is built.
                if (m != null && m.Count > 0)
                {
                    foreach (XmlNode n in m)
                    {
                        X1V1Patient tempPatient = new X1V1Patient();

                        // Each PID.3 repetition is one identifier of the patient: CX.1 holds the
                        // value, CX.4/HD.1 the issuing authority and CX.5 the type code that the
                        // switch below dispatches on.
                        XmlNodeList PIDList = n.SelectNodes(".//*[local-name()='PID.3']");

                        foreach (XmlNode PID in PIDList)
                        {
                            PatientIdentifier thisPI = new PatientIdentifier();
                            thisPI.ID = GetSingleNodeValue(PID, "CX.1");
                            
                            thisPI.IDAssigningAuthority.NamespaceID = GetSingleNodeValue(PID, "CX.4/HD.1");
                            thisPI.IDTypeCode = GetSingleNodeValue(PID, "CX.5");
                            
                            // Exact type codes are tried before the default branch, so NNITA
                            // always lands in CodiceFiscale and never reaches the generic
                            // NN-prefix handling for foreign national identifiers.
                            switch (thisPI.IDTypeCode)
                            {
                                case "PI":
                                    // A PI identifier is routed by its authority, compared in this
                                    // order: LHAAssigningAuthority gives the numeric IdPersona,
                                    // IdMasterAssigningAuthority gives IdMaster,
                                    // IdRegionaleAssigningAuthority gives IdRegionalePersona. An
                                    // authority that matches none of the three is dropped. If two
                                    // of these fields hold the same text, only the first matching
                                    // branch receives the value.
                                    if (string.Compare(thisPI.IDAssigningAuthority.NamespaceID, LHAAssigningAuthority) == 0)
                                    {
                                        try
                                        {
                                            // A non-numeric ID under the LHA authority is
                                            // swallowed, and IdPersona keeps its previous value
                                            // instead of failing the whole parse.
                                            tempPatient.IdPersona = Convert.ToInt64(thisPI.ID);
                                        }
                                        catch { }
                                    }
                                    else if (string.Compare(thisPI.IDAssigningAuthority.NamespaceID, this.IdMasterAssigningAuthority) == 0)
                                        tempPatient.IdMaster = thisPI.ID;
                                    else if (string.Compare(thisPI.IDAssigningAuthority.NamespaceID, this.IdRegionaleAssigningAuthority) == 0)
                                        tempPatient.IdRegionalePersona = thisPI.ID;

                                    break;
                                case "NNITA":
                                    tempPatient.CodiceFiscale = thisPI.ID;
                                    break;
                                case "SS":
                                    tempPatient.TesseraSanitaria = thisPI.ID;
                                    break;
                                // For HC the identifier fills the TEAM fields: the number, its
                                // issuer from CX.4/HD.1, and the CX.7 and CX.8 dates. The dates
                                // are read with the same format template as birth dates, and a
                                // date that fails to convert leaves its field unchanged.
                                case "HC":
                                    tempPatient.TEAM_CIN = thisPI.ID;
                                    tempPatient.TEAM_EnteEmittente = GetSingleNodeValue(PID, "CX.4/HD.1");
                                    try {
                                        tempPatient.TEAM_DataEmissione = DataHelper.ToNullableDateTime(GetSingleNodeValue(PID, "CX.7"), BIRTHDATEFORMATTEMPLATE);
                                    } catch { }
                                    try
                                    {
                                        tempPatient.TEAM_DataScadenza = DataHelper.ToNullableDateTime(GetSingleNodeValue(PID, "CX.8"), BIRTHDATEFORMATTEMPLATE);
                                    }
                                    catch { }
                                    break;
                                // PNT codes fill the STP fields, with CX.7 as the start and CX.8
                                // as the end of validity, parsed and guarded like the HC dates.
                                case "PNT":
                                    tempPatient.STP_Codice = thisPI.ID;
                                    try
                                    {
                                        tempPatient.STP_DataInizioValidita = DataHelper.ToNullableDateTime(GetSingleNodeValue(PID, "CX.7"), BIRTHDATEFORMATTEMPLATE);
                                    }
                                    catch { }
                                    try
                                    {
                                        tempPatient.STP_DataFineValidita = DataHelper.ToNullableDateTime(GetSingleNodeValue(PID, "CX.8"), BIRTHDATEFORMATTEMPLATE);
                                    }
                                    catch { }
                                    break;
                                default:
                                    // Any other code that starts with NN is treated as a foreign
                                    // national identifier: the rest of the code becomes
                                    // TEAM_ISONazione and the value becomes TEAM_PIN. For example,
                                    // type NNXYZ with ID 123 gives TEAM_ISONazione "XYZ" and
                                    // TEAM_PIN "123". Codes that match nothing are skipped.
                                    if (thisPI.IDTypeCode.StartsWith("NN"))
                                    {
                                        tempPatient.TEAM_ISONazione = thisPI.IDTypeCode.Substring(2);
                                        tempPatient.TEAM_PIN = thisPI.ID;
                                    }
                                    break;
                            }
                        }

                        // Name, birth date and sex come from fixed PID paths relative to the
                        // current query response. A birth date that does not convert is swallowed,
                        // so DataNascita stays unset while the rest of the patient is still read.
                        tempPatient.Cognome = GetSingleNodeValue(n, "PID.5/XPN.1/FN.1");
                        tempPatient.Nome = GetSingleNodeValue(n, "PID.5/XPN.2");
                        try
                        {
                            tempPatient.DataNascita = DataHelper.ToNullableDateTime(GetSingleNodeValue(n, "PID.7/TS.1"), BIRTHDATEFORMATTEMPLATE);
                        }
                        catch { }
                        tempPatient.Sesso = GetSingleNodeValue(n, "PID.8");

                        XmlNodeList AddressList = n.SelectNodes(".//*[local-name()='PID.11']");

                        // Each PID.11 repetition is one address, and XAD.7 tells which kind it is.
                        // Only N, L and H are kept; other types are read and then discarded. When
                        // the reply repeats a type, the later address overwrites the earlier one.
                        foreach (XmlNode Address in AddressList)
                        {
                            PatientAddress thisAddress = new PatientAddress();
                            thisAddress.StreetAddress = GetSingleNodeValue(Address, "XAD.1/SAD.1");
                            thisAddress.City = GetSingleNodeValue(Address, "XAD.3");
                            thisAddress.Province = GetSingleNodeValue(Address, "XAD.4");
                            thisAddress.ZipCode = GetSingleNodeValue(Address, "XAD.5");
                            thisAddress.AddressType = GetSingleNodeValue(Address, "XAD.7");
                            thisAddress.Code = GetSingleNodeValue(Address, "XAD.9");

                            switch (thisAddress.AddressType)
                            {
                                // For the birth address only the city name and the municipality
                                // code from XAD.9 are used; a non-numeric code leaves
                                // CodiceInternoComuneNascita unchanged.
                                case "N": //Dato di nascita
                                    tempPatient.ComuneNascita.DescrizioneComune = thisAddress.City;
                                    try
                                    {
                                        tempPatient.CodiceInternoComuneNascita = Convert.ToInt32(thisAddress.Code);
                                    } catch{ }
                                    break;
                                // L fills the residence fields and H, below, the domicile fields,
                                // each with street, city, province, ZIP and the numeric
                                // municipality code from XAD.9, where a non-numeric code is
                                // ignored.
                                case "L":
                                    tempPatient.IndirizzoResidenza = thisAddress.StreetAddress;
                                    tempPatient.ComuneResidenza.DescrizioneComune = thisAddress.City;
                                    tempPatient.ComuneResidenza.CodiceProvincia = thisAddress.Province;
                                    tempPatient.CapResidenza = thisAddress.ZipCode;
                                    try
                                    {
                                        tempPatient.ComuneResidenza.CodiceInternoComune = Convert.ToInt32(thisAddress.Code);
                                    }
                                    catch { }
                                    break;
                                case "H":
                                    tempPatient.IndirizzoDomicilio = thisAddress.StreetAddress;
                                    tempPatient.ComuneDomicilio.DescrizioneComune = thisAddress.City;
                                    tempPatient.ComuneDomicilio.CodiceProvincia = thisAddress.Province;
                                    tempPatient.CapDomicilio = thisAddress.ZipCode;
                                    try
                                    {
                                        tempPatient.ComuneDomicilio.CodiceInternoComune = Convert.ToInt32(thisAddress.Code);
                                    }
                                    catch { }
                                    break;
                            }

                        }

                        XmlNodeList telephoneList = n.SelectNodes(".//*[local-name()='PID.13']");

                        // Only the first three PID.13 repetitions are kept, in reply order, as
                        // Telefono1 to Telefono3. Extra numbers are ignored, and when there are
                        // fewer the remaining phone fields keep their previous values.
                        if (telephoneList.Count >= 1)
                        {
                            tempPatient.Telefono1 = GetSingleNodeValue(telephoneList[0], "XTN.1");
                            if (telephoneList.Count >= 2)
                                tempPatient.Telefono2 = GetSingleNodeValue(telephoneList[1], "XTN.1");
                            if (telephoneList.Count >= 3)
                                tempPatient.Telefono3 = GetSingleNodeValue(telephoneList[2], "XTN.1");
                        }

                        // Nationality stays as the raw code string from PID.26/CE.1; FindPatients
                        // later matches it against the nations dictionary without regard to letter
                        // case.
                        tempPatient.CodiceInternoNazionalita = GetSingleNodeValue(n, "PID.26/CE.1");

                        //la data inesistente può essere espressa con "" oppure "0"
                        try
                        {
                            // A death date that fails to convert is swallowed, leaving DataDecesso
                            // at its default.
                            tempPatient.DataDecesso = DataHelper.ToNullableDateTime(GetSingleNodeValue(n, "PID.29/TS.1"), BIRTHDATEFORMATTEMPLATE);
                        }
                        catch{ }

                        // The patient is added only after every field has been read, so an
                        // exception in the middle discards the whole list, not just this patient.
                        retList.Add(tempPatient);
                    }
                }

                return retList;
            }
            catch (Exception ex)
            {
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, X1V1GatewayLangResources.ERROR_PARSING_PATIENTLIST, ex);
            }
        }
        #endregion
        
        #region PatientManager_HandshakeDatabases Stuff
        /// <summary>
        /// The constructor sets this to CodiceRegionale. This class never reads it, but it passes
        /// the manager itself to LocalCommandHelper and Hl7Helper.
        /// </summary>
        public PatientManager_MMGCodeType MMGCodeType { get; set; }
        /// <summary>
        /// Parsed form of the local registry connection string; null means no local database is
        /// configured. Here it is assigned only by the LocalDbConnectionString setter, and every
        /// local read, write and id generation builds its connection from it.
        /// </summary>
        internal DbConnectionStringBuilder LocalDbConnectionStringBuilder { get; set; }
        /// <summary>
        /// Gives the connection used for dictionary lookups. When DictionariesConnectionString is
        /// null, the local registry builder is reused, and if that is null too an exception is
        /// thrown, so the getter never returns null. An empty but non-null string skips the
        /// fallback and goes through parsing below. Each read creates a new builder.
        /// </summary>
        internal DbConnectionStringBuilder DictionariesConnectionStringBuilder
        {
            get
            {
                if (DictionariesConnectionString == null)
                {
                    if (LocalDbConnectionStringBuilder != null)
                        return LocalDbConnectionStringBuilder;
                    else
                        throw new X1V1GatewayException("Le stringhe di connessione al database Dizionari e all'Anagrafe Locale non sono configurate correttamente");
                }

                DbConnectionStringBuilder ret = new DbConnectionStringBuilder();

                try
                {
                    // Assigning ConnectionString parses the keyword=value pairs. A malformed
                    // string throws at this point and is rewrapped with a message about the
                    // dictionaries database.
                    ret.ConnectionString = DictionariesConnectionString;
                    return ret;
                }
                catch (Exception ex)
                {
                    throw new X1V1GatewayException("Stringa di connessione al database Dizionari non corretta", ex);
                }

            }
        }
        #endregion

        /// <summary>
        /// Decides where searches, inserts and updates go: X1V1Only, X1V1ThenLocalDatabase or
        /// LocalDatabaseThenX1V1. Synchronization and identifier conversion overwrite it with
        /// X1V1Only for the length of each remote lookup and restore the old value in a finally
        /// block, so anything reading it on the same instance meanwhile sees X1V1Only.
        /// </summary>
        public PatientManager_AccessStrategy CurrentAccessStrategy { get; set; }


        /// <summary>
        /// Front for LocalDbConnectionStringBuilder. Reading gives null when no local database is
        /// set. Writing null or an empty string is ignored, so this setter cannot clear a
        /// connection that was set earlier. A malformed string sets the builder to null before
        /// throwing, so after a failed assignment the manager has no local database, even if it had
        /// one before.
        /// </summary>
        public string LocalDbConnectionString
        {
            get 
            {
                if (LocalDbConnectionStringBuilder == null)
                    return null;
                else
                    return LocalDbConnectionStringBuilder.ConnectionString;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    LocalDbConnectionStringBuilder = new DbConnectionStringBuilder();
                    try
                    {
                        LocalDbConnectionStringBuilder.ConnectionString = value;
                    }
                    catch (Exception ex)
                    {
                        LocalDbConnectionStringBuilder = null;
                        throw new X1V1GatewayException("Stringa di connessione al database locale non corretta", ex);
                    }
                }
            }
        }
        /// <summary>
        /// Raw dictionaries connection string. It is parsed each time
        /// DictionariesConnectionStringBuilder is read, not when it is assigned, so a bad value
        /// shows up only when a search asks for additional info.
        /// </summary>
        public string DictionariesConnectionString { get; set; }


        /// <summary>
        /// Reserved marker that SynchronizePatient writes into UtenteUltimaModifica and
        /// FonteUltimaModifica when it refreshes an existing local record from the remote registry.
        /// The ModifyUser and ModifySource setters refuse it, which keeps the marker out of rows
        /// written on behalf of a caller.
        /// </summary>
        internal string PatientManager_X1V1UserAndSource = "(X1V1)";
        private string _patientManager_User = String.Empty;

        /// <summary>
        /// Valore obbligatorio (se accesso local è previsto)
        /// </summary>
        public string IiaActorCode { get; set; }
        /// <summary>
        /// Valore obbligatorio (se accesso local è previsto)
        /// </summary>
        public string AslSenderCode { get; set; }
        

        /// <summary>
        /// Obbligatorio almeno se accesso locale è previsto (valorizzare con "username" per database dell'utente)
        /// </summary>
        /// <remarks>
        /// Valore "esterno" non utilizzabile
        /// </remarks>
        public string ModifyUser 
        { 
            get { return _patientManager_User; }
            set 
            {
                // The comparison is exact and case-sensitive, so only the literal "(X1V1)" is
                // refused. Null and empty values are accepted here and checked later by the
                // operations that write locally.
                if (value == PatientManager_X1V1UserAndSource)
                    throw new X1V1GatewayException(PatientManager_X1V1UserAndSource + " non e` utilizzabile come User perche` e` un valore riservato");
                _patientManager_User = value;
            }
        }

        /// <summary>
        /// Obbligatorio almeno se accesso locale è previsto (valorizzare con "applicativo che sta eseguendo il comando" per database dell'utente)
        /// </summary>
        /// <remarks>
        /// Valore "esterno" non utilizzabile
        /// </remarks>
        private string _patientManager_Source = String.Empty;

        /// <summary>
        /// Same rule as ModifyUser: the reserved marker is refused, and any other value, empty
        /// included, is stored as given and checked only when a local write needs it.
        /// </summary>
        public string ModifySource 
        {
            get { return _patientManager_Source; }
            set
            {
                if (value == PatientManager_X1V1UserAndSource)
                    throw new X1V1GatewayException(PatientManager_X1V1UserAndSource + " non e` utilizzabile come Source perche` e` un valore riservato");
                _patientManager_Source = value;
            }
        }

        /// <summary>
        /// Inizializzazione nuovo oggetto X1V1PatientManager
        /// </summary>
        public X1V1PatientManager()
        {
            // inizializzazione impostazioni standard HC
            this.MMGCodeType = PatientManager_MMGCodeType.CodiceRegionale;

            // With X1V1Only as the default, no local database is touched until a caller picks
            // another strategy and sets LocalDbConnectionString. LHA becomes the authority that
            // marks IdPersona in parsed replies and that goes into outgoing messages.
            this.CurrentAccessStrategy = PatientManager_AccessStrategy.X1V1Only;
            this.LHAAssigningAuthority = "LHA";
        }

        /// <summary>
        /// [OBSOLETE]
        /// </summary>
        [Obsolete("Usare X1V1PatientManager.FindPatients(X1V1PatientQueryFilter filter, ...)", true)]
        public X1V1PatientList FindPatients(string command)
        {
            // Both string overloads carry Obsolete with error set to true, so code that calls them
            // does not compile; the overload they reach returns null without doing any work.
            return FindPatients(command, PatientManager_AdditionalInfo.None);
        }


        /// <summary>
        /// [OBSOLETE]
        /// </summary>
        [Obsolete("Usare X1V1PatientManager.FindPatients(X1V1PatientQueryFilter filter, ...)", true)]
        public X1V1PatientList FindPatients(string command, PatientManager_AdditionalInfo AdditionalInfoMask)
        {
            return null;
        }

        /// <summary>
        /// Ricerca assistiti in base ai criteri di ricerca valorizzati in X1V1PatientQueryFilter (AND di tutti i filtri impostati).
        /// Se l'oggetto X1V1PatientQueryFilter è vuoto, ritorna tutta l'anagrafe, secondo il valore di maxResults.
        /// </summary>
        /// <param name="filter">X1V1PatientQueryFilter</param>
        /// <param name="AdditionalInfoMask">PatientManager_AdditionalInfo.None</param>
        /// <param name="HL7Ver">HL7Version.HL7v25 (quando usato con forza HL7Version.HL7v23)</param>
        /// <param name="maxResults">Massimo numero tornato nella response</param>
        public X1V1PatientList FindPatients(
            X1V1PatientQueryFilter filter, 
            PatientManager_AdditionalInfo AdditionalInfoMask = PatientManager_AdditionalInfo.None, 
            HL7Version HL7Ver = HL7Version.HL7v25, 
            int maxResults = 0)            
        {
            // The filter is turned into an X1V1Patient and all the work happens in the internal
            // overload; maxResults is passed on unchanged as top. A null filter fails here with
            // NullReferenceException, outside the internal overload's error wrapping.
            return FindPatients(filter.ConvertToX1V1Patient(), AdditionalInfoMask, HL7Ver, maxResults);
        }


        /// <summary>
        /// Runs one search following CurrentAccessStrategy, then optionally adds dictionary data to
        /// the hits. X1V1Only asks only the remote service. X1V1ThenLocalDatabase asks the remote
        /// service and, after a qualifying failure, the local registry, whose rows come back inside
        /// a Warning exception. LocalDatabaseThenX1V1 asks locally first and remotely only when
        /// nothing is found. The patient argument is changed in place. Gateway exceptions pass
        /// through unchanged; any other exception becomes Error/Internal.
        /// </summary>
        internal X1V1PatientList FindPatients(X1V1Patient patient, PatientManager_AdditionalInfo AdditionalInfoMask, HL7Version HL7Ver, int top)            
        {
            #region try
            try
            {
                #region codice
                // A positive IdPersona turns the remote request into its full variant through the
                // searchFull flag of the SOAP message. A null IdPersona compares as false, so
                // searches by name or other fields use the short form.
                bool isfullSearch = patient.IdPersona > 0;


                // eseguo trim dei parametri di ricerca
                patient.Cognome = DataHelper.TranslateToLHAFormat(patient.Cognome);
                // TranslateToLHAFormat rewrites the caller's object, so the normalized names are
                // also what the local query and the HL7 message receive.
                patient.Nome = DataHelper.TranslateToLHAFormat(patient.Nome);

                PatientManager_OperationType operationType = PatientManager_OperationType.Select;

                X1V1PatientList result = null;
                bool useLocalDb = false;

                if (CurrentAccessStrategy == PatientManager_AccessStrategy.X1V1Only ||
                    CurrentAccessStrategy == PatientManager_AccessStrategy.X1V1ThenLocalDatabase)
                {
                    // Keeps the remote failure so it can become the inner exception of whatever is
                    // thrown after the local fallback.
                    Exception exception = null;
                 
                    try
                    {
                        result = FindPatientsOnX1V1(operationType, HL7Ver, patient, top, isfullSearch);
                    }
                    catch (X1V1GatewayException ex)
                    {
                        // Only failures at Error level or coming from the remote side lead to
                        // fallback or a rethrow. A gateway exception that is neither, such as a
                        // Warning of Internal origin, is absorbed here and result stays null.
                        if (ex.Level == ExceptionLevel.Error || ex.Origin == ExceptionOrigin.X1V1)
                        {
                            if (CurrentAccessStrategy == PatientManager_AccessStrategy.X1V1ThenLocalDatabase)
                            {
                                useLocalDb = true;
                                exception = ex;
                            }
                            else
                            {
                                // Under X1V1Only there is no second source, so the remote failure
                                // goes straight to the caller.
                                throw ex;
                            }
                        }
                    }

                    if (useLocalDb)
                    {
                        // Fallback was chosen but no local database is set, so the search fails
                        // with the remote error attached as inner exception.
                        if (LocalDbConnectionStringBuilder == null)
                        {
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1,
                            "Errore su X1V1 in assenza di database locale",
                            exception);
                        }
                        else
                        {
                            LocalCommandHelper commandHelper = new LocalCommandHelper(LocalDbConnectionStringBuilder, this);
                            result = commandHelper.ExecuteLocalCommand(operationType, patient, top);
                            // The local rows are attached to a Warning exception instead of being
                            // returned. A caller that wants these degraded results must catch
                            // X1V1GatewayException and read the list from it. Throwing here also
                            // skips the dictionary enrichment below, so fallback rows never get
                            // descriptions.
                            throw new X1V1GatewayException(ExceptionLevel.Warning, ExceptionOrigin.X1V1,
                                "Comando eseguito in locale perche` X1V1 e` temporaneamente non disponibile",
                                exception, result);
                        }
                    }
                }
                else if (CurrentAccessStrategy == PatientManager_AccessStrategy.LocalDatabaseThenX1V1)
                {
                    // This strategy needs the local database from the start; without it the search
                    // fails at once instead of going to the remote service.
                    if (LocalDbConnectionStringBuilder == null)
                    {
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1,
                            "Errore: la strategia prevede la presenza del database locale, ma la connection string non e` stata impostata");
                    }      
                    else
                    {
                        LocalCommandHelper commandHelper = new LocalCommandHelper(LocalDbConnectionStringBuilder, this);
                        result = commandHelper.ExecuteLocalCommand(operationType, patient, top);
                        // The remote service is asked only when the local registry has no match.
                        // Any local hit, even one, is returned without contacting the service, and
                        // a remote failure at this point propagates normally.
                        if (result.Count == 0)
                        {
                            result = FindPatientsOnX1V1(operationType, HL7Ver, patient, top, isfullSearch);
                        }
                    }
                }



                #region Dizionari
                // Enrichment runs only when at least one flag is set. It first gathers distinct
                // lookup keys from all results, then sends a fixed number of IN queries per
                // dictionary table, so the number of round trips does not grow with the number of
                // patients.
                if (AdditionalInfoMask != PatientManager_AdditionalInfo.None)
                {
                    // The getter either returns a builder or throws, so a misconfigured
                    // dictionaries connection fails the whole search here instead of silently
                    // skipping enrichment.
                    if (this.DictionariesConnectionStringBuilder != null)
                    {
                        // Each list holds distinct keys, because Contains is checked before every
                        // Add; a code shared by many patients is therefore queried once. Birth,
                        // residence and domicile municipality codes share one list because they
                        // all come from the same table.
                        List<int> comuniCodes = new List<int>();
                        List<string> nazioniCodes = new List<string>();
                        List<int> aslCodes = new List<int>();
                        List<string> esenzioniCodes = new List<string>();
                        List<string> esenzioniDiagnosiCodes = new List<string>();
                        List<int> mediciCodes = new List<int>();


                        foreach (X1V1Patient patientTemp in result)
                        {
                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneNascita) > 0)
                            {
                                if (patientTemp.CodiceInternoComuneNascita.HasValue && !comuniCodes.Contains(patientTemp.CodiceInternoComuneNascita.Value))
                                    comuniCodes.Add(patientTemp.CodiceInternoComuneNascita.Value);
                            }
                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneResidenza) > 0)
                            {
                                if (patientTemp.CodiceInternoComuneResidenza.HasValue && !comuniCodes.Contains(patientTemp.CodiceInternoComuneResidenza.Value))
                                    comuniCodes.Add(patientTemp.CodiceInternoComuneResidenza.Value);
                            }
                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneDomicilio) > 0)
                            {
                                if (patientTemp.CodiceInternoComuneDomicilio.HasValue && !comuniCodes.Contains(patientTemp.CodiceInternoComuneDomicilio.Value))
                                    comuniCodes.Add(patientTemp.CodiceInternoComuneDomicilio.Value);
                            }
                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.Nazionalita) > 0)
                                if (!nazioniCodes.Contains(patientTemp.CodiceInternoNazionalita))
                                    nazioniCodes.Add(patientTemp.CodiceInternoNazionalita);
                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ASLResidenza) > 0)
                                if (patientTemp.CodiceRegioneASLResidenza.HasValue && patientTemp.CodiceASLResidenza.HasValue)
                                {
                                    // Region and ASL are folded into one integer key, region*1000
                                    // + ASL, the same formula the CodiceCompletoAsl expression
                                    // uses in the SQL below. For example region 12 and ASL 105
                                    // give 12105. Residence and care ASLs share the list, so one
                                    // query serves both.
                                    int code = patientTemp.CodiceRegioneASLResidenza.Value * 1000 + patientTemp.CodiceASLResidenza.Value;
                                    if (!aslCodes.Contains(code))
                                        aslCodes.Add(code);
                                }
                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ASLAssistenza) > 0)
                                if (patientTemp.CodiceRegioneASLAssistenza.HasValue && patientTemp.CodiceASLAssistenza.HasValue)
                                {
                                    int code = patientTemp.CodiceRegioneASLAssistenza.Value * 1000 + patientTemp.CodiceASLAssistenza.Value;
                                    if (!aslCodes.Contains(code))
                                        aslCodes.Add(code);
                                }
                            // Exemptions fill two key sets: every exemption code, and for each
                            // entry with a diagnosis the combined key exemption + "." + diagnosis.
                            // For example E01 with diagnosis D7 gives "E01.D7", the same form the
                            // diagnosis query builds in SQL.
                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.EsenzioniDiagnosi) > 0)
                            {
                                foreach (EsenzionePersona esenzione in patientTemp.EsenzioniPersona)
                                {
                                    if (!esenzioniCodes.Contains(esenzione.CodiceEsenzione))
                                        esenzioniCodes.Add(esenzione.CodiceEsenzione);
                                    if (!string.IsNullOrEmpty(esenzione.CodiceDiagnosi))
                                    {
                                        string tmp = esenzione.CodiceEsenzione + "." + esenzione.CodiceDiagnosi;
                                        if (!esenzioniDiagnosiCodes.Contains(tmp))
                                            esenzioniDiagnosiCodes.Add(tmp);
                                    }
                                }
                            }
                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.MedicoMMGAssistenza) > 0)
                            {
                                // CodiceMedicoMMG > 0 is false for null, so patients without a
                                // doctor code add nothing to the list.
                                if (patientTemp.CodiceMedicoMMG > 0 && !mediciCodes.Contains(patientTemp.CodiceMedicoMMG.Value))
                                    mediciCodes.Add(patientTemp.CodiceMedicoMMG.Value);

                            }
                        }
                        // A single connection serves every dictionary query and is disposed at the
                        // end of the using block, even when a query throws.
                        using (X1V1GatewayConnection tempConnection = new X1V1GatewayConnection(this.DictionariesConnectionStringBuilder))
                        {
                            DatabaseManager dbManager = tempConnection.DbMan;

                            //COMUNI
                            if (comuniCodes.Count > 0)
                            {
                                DbCommand command = dbManager.CreateCommand();
                                string inExpression = string.Empty;
                                // One named parameter is created per code, and the IN list is
                                // built from their names. Codes [101, 205] give parameters @code0
                                // and @code1 and the text "@code0,@code1" once the trailing comma
                                // is trimmed. Only parameter names enter the SQL text; the values
                                // travel as parameters.
                                for (int i = 0; i < comuniCodes.Count; i++)
                                {
                                    string paramName = string.Format("@code{0}", i);
                                    inExpression += paramName + ",";
                                    command.Parameters.Add(dbManager.GetParameter(paramName, DbType.Int32, comuniCodes[i]));
                                }
                                inExpression = inExpression.TrimEnd(',');

                                command.CommandType = CommandType.Text;
                                command.CommandText = string.Format(
                                      " SELECT CodiceinternoComune  "
                                    + " ,DescrizioneComune  "
                                    + " ,IstatComune  "
                                    + " ,CodiceCatastale "
                                    + " ,CodiceDistretto "
                                    + " ,DataInizioValidita "
                                    + " ,DataFineValidita "
                                    + " ,CodiceRegione "
                                    + " ,CodiceProvincia "
                                    + " ,FlagComuneStatoEstero "
                                    + " ,FlagStatoEsteroUE "
                                    + " FROM AppCn_Comuni_Tab "
                                    + " WHERE CodiceinternoComune IN ({0})", inExpression);
                                using (DataTable table = dbManager.Fill(command))
                                {
                                    // Each returned row is checked against every patient and every
                                    // requested address kind, so one row can fill the birth,
                                    // residence and domicile municipality of several patients. A
                                    // code with no row leaves the patient's municipality object as
                                    // it was.
                                    for (int i = 0; i < table.Rows.Count; i++)
                                    {
                                        int thisCode = DataHelper.CastField<int>(table.Rows[i], "CodiceInternoComune");
                                        foreach (X1V1Patient patientTemp in result)
                                        {
                                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneNascita) > 0)
                                                if (patientTemp.CodiceInternoComuneNascita == thisCode)
                                                    LocalCommandHelper.FillDataComune(patientTemp.ComuneNascita, table.Rows[i]);
                                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneResidenza) > 0)
                                                if (patientTemp.CodiceInternoComuneResidenza == thisCode)
                                                    LocalCommandHelper.FillDataComune(patientTemp.ComuneResidenza, table.Rows[i]);
                                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneDomicilio) > 0)
                                                if (patientTemp.CodiceInternoComuneDomicilio == thisCode)
                                                    LocalCommandHelper.FillDataComune(patientTemp.ComuneDomicilio, table.Rows[i]);
                                        }
                                    }
                                }
                            }
                            //ASL
                            if (aslCodes.Count > 0)
                            {
                                // Same parameter pattern for ASLs. The WHERE clause recomputes
                                // CodiceRegione*1000 + CodiceAsl, so the composite keys gathered
                                // above can be compared directly.
                                DbCommand command = dbManager.CreateCommand();
                                string inExpression = string.Empty;
                                for (int i = 0; i < aslCodes.Count; i++)
                                {
                                    string paramName = string.Format("@code{0}", i);
                                    inExpression += paramName + ",";
                                    command.Parameters.Add(dbManager.GetParameter(paramName, DbType.Int32, aslCodes[i]));
                                }
                                inExpression = inExpression.TrimEnd(',');

                                command.CommandType = CommandType.Text;
                                command.CommandText = string.Format(
                                      " SELECT  (CodiceRegione*1000 + CodiceAsl) as CodiceCompletoAsl "
                                    + " ,DescrizioneAsl "
                                    + " FROM AppCn_ASL_Tab "
                                    + " WHERE (CodiceRegione*1000 + CodiceAsl) IN ({0})", inExpression);
                                using (DataTable table = dbManager.Fill(command))
                                {
                                    for (int i = 0; i < table.Rows.Count; i++)
                                    {
                                        int thisCode = DataHelper.CastField<int>(table.Rows[i], "CodiceCompletoAsl");
                                        foreach (X1V1Patient patientTemp in result)
                                        {
                                            // The composite key is recomputed for each patient. If
                                            // either part is null, the lifted arithmetic gives
                                            // null and the comparison is false, so that patient is
                                            // skipped. Only the description is copied.
                                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ASLResidenza) > 0)
                                                if (patientTemp.CodiceRegioneASLResidenza * 1000 + patientTemp.CodiceASLResidenza == thisCode)
                                                    patientTemp.ASLResidenza.DescrizioneAsl = DataHelper.CastField<string>(table.Rows[i], "DescrizioneAsl");
                                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ASLAssistenza) > 0)
                                                if (patientTemp.CodiceRegioneASLAssistenza * 1000 + patientTemp.CodiceASLAssistenza == thisCode)
                                                    patientTemp.ASLAssistenza.DescrizioneAsl = DataHelper.CastField<string>(table.Rows[i], "DescrizioneAsl");
                                        }
                                    }
                                }
                            }
                            //NAZIONI
                            if (nazioniCodes.Count > 0)
                            {
                                DbCommand command = dbManager.CreateCommand();
                                string inExpression = string.Empty;
                                for (int i = 0; i < nazioniCodes.Count; i++)
                                {
                                    string paramName = string.Format("@code{0}", i);
                                    inExpression += paramName + ",";
                                    command.Parameters.Add(dbManager.GetParameter(paramName, DbType.String, nazioniCodes[i]));
                                }
                                inExpression = inExpression.TrimEnd(',');

                                command.CommandType = CommandType.Text;
                                command.CommandText = string.Format(
                                      " SELECT CodiceinternoNazione  "
                                    + " ,DescrizioneNazione  "
                                    + " ,IstatNazione  "
                                    + " ,DataInizioValidita "
                                    + " ,DataFineValidita "
                                    + " ,FlagPaeseUE "
                                    + " FROM AppCn_Nazioni_Tab "
                                    + " WHERE CodiceinternoNazione IN ({0})", inExpression);
                                using (DataTable table = dbManager.Fill(command))
                                {
                                    for (int i = 0; i < table.Rows.Count; i++)
                                    {
                                        // Nation codes are strings and are compared without regard
                                        // to letter case, so a patient code that differs from the
                                        // table only in case still receives the nation data.
                                        string thisCode = DataHelper.CastField<string>(table.Rows[i], "CodiceinternoNazione");
                                        foreach (X1V1Patient patientTemp in result)
                                        {
                                            if ((AdditionalInfoMask & PatientManager_AdditionalInfo.Nazionalita) > 0)
                                                if (string.Compare(patientTemp.CodiceInternoNazionalita, thisCode, true) == 0)
                                                    LocalCommandHelper.FillDataNazione(patientTemp.Nazionalita, table.Rows[i]);
                                        }
                                    }
                                }

                            }
                            //ESENZIONI
                            #region ESENZIONI
                            if (esenzioniCodes.Count > 0)
                            {
                                // Exemption enrichment takes two steps on the same connection:
                                // first descriptions by exemption code, then diagnosis
                                // descriptions by the combined code. The second step is reached
                                // only when at least one exemption code exists.
                                DbCommand command = dbManager.CreateCommand();
                                string inExpression = string.Empty;
                                for (int i = 0; i < esenzioniCodes.Count; i++)
                                {
                                    string paramName = string.Format("@code{0}", i);
                                    inExpression += paramName + ",";
                                    command.Parameters.Add(dbManager.GetParameter(paramName, DbType.String, esenzioniCodes[i]));
                                }
                                inExpression = inExpression.TrimEnd(',');

                                command.CommandType = CommandType.Text;
                                command.CommandText = string.Format(
                                      " SELECT CodiceEsenzione  "
                                    + " ,DescrizioneEsenzione  "
                                    + " ,NoteEsenzione  "
                                    + " ,CodiceTipoEsenzione "
                                    + " ,QuotaFissa "
                                    + " ,DataScadenzaEsenzione "
                                    + " ,GiorniValidita  "
                                    + " ,Prescrivibile  "
                                    + " ,EtaMinima  "
                                    + " ,EtaMassima  "
                                    + " FROM AppCn_Esenzioni_Tab "
                                    + " WHERE CodiceEsenzione IN ({0})", inExpression);
                                using (DataTable table = dbManager.Fill(command))
                                {
                                    for (int i = 0; i < table.Rows.Count; i++)
                                    {
                                        string thisCode = DataHelper.CastField<string>(table.Rows[i], "CodiceEsenzione");
                                        foreach (X1V1Patient patientTemp in result)
                                        {
                                            // Every exemption entry of every patient is compared
                                            // with the row, ignoring case, so entries repeated
                                            // across patients all receive the same data.
                                            foreach (EsenzionePersona esenzionePersona in patientTemp.EsenzioniPersona)
                                                if (string.Compare(esenzionePersona.CodiceEsenzione, thisCode, true) == 0)
                                                    LocalCommandHelper.FillDataEsenzione(esenzionePersona.Esenzione, table.Rows[i]);
                                        }
                                    }
                                }
                                // A new command is created so the exemption parameters do not
                                // remain attached to it; the @code names start again from zero.
                                command = dbManager.CreateCommand();
                                inExpression = string.Empty;
                                for (int i = 0; i < esenzioniDiagnosiCodes.Count; i++)
                                {
                                    string paramName = string.Format("@code{0}", i);
                                    inExpression += paramName + ",";
                                    command.Parameters.Add(dbManager.GetParameter(paramName, DbType.String, esenzioniDiagnosiCodes[i]));
                                }
                                inExpression = inExpression.TrimEnd(',');

                                command.CommandType = CommandType.Text;
                                command.CommandText = string.Format(
                                      " SELECT CodiceEsenzione + '.' + CodiceDiagnosi as CodiceCompletoDiagnosi "
                                    + " ,CodiceEsenzione  "
                                    + " ,CodiceDiagnosi  "
                                    + " ,DescrizioneDiagnosi"
                                    + " FROM AppCn_Diagnosi_Tab "
                                    + " WHERE CodiceEsenzione + '.' + CodiceDiagnosi IN ({0})", inExpression);
                                // This if guards only the using statement below. The command has
                                // already been built, but without diagnosis keys its IN list would
                                // be empty, so it is not run.
                                if (esenzioniDiagnosiCodes.Count > 0)
                                using (DataTable table = dbManager.Fill(command))
                                {
                                    for (int i = 0; i < table.Rows.Count; i++)
                                    {
                                        string thisDiagnosiCode = DataHelper.CastField<string>(table.Rows[i], "CodiceCompletoDiagnosi");
                                        foreach (X1V1Patient patientTemp in result)
                                        {
                                            foreach (EsenzionePersona esenzionePersona in patientTemp.EsenzioniPersona)
                                                if (string.Compare(esenzionePersona.CodiceEsenzione + "." + esenzionePersona.CodiceDiagnosi, thisDiagnosiCode, true) == 0)
                                                    LocalCommandHelper.FillDataDiagnosi(esenzionePersona.Diagnosi, table.Rows[i]);
                                        }
                                    }
                                }
                            }
                            #endregion
                            //MEDICI
                            if (mediciCodes.Count > 0)
                            {
                                DbCommand command = dbManager.CreateCommand();
                                string inExpression = string.Empty;
                                for (int i = 0; i < mediciCodes.Count; i++)
                                {
                                    string paramName = string.Format("@code{0}", i);
                                    inExpression += paramName + ",";
                                    command.Parameters.Add(dbManager.GetParameter(paramName, DbType.String, mediciCodes[i]));
                                }
                                inExpression = inExpression.TrimEnd(',');

                                command.CommandType = CommandType.Text;
                                command.CommandText = string.Format(
                                      " SELECT Codiceinterno  "
                                    + " ,CodiceRegionale  "
                                    + " ,CognomeNome  "
                                    + " ,CodiceFiscale  "
                                    + " ,Sesso  "
                                    + " ,DataNascita  "
                                    + " ,CodiceTipoMedico  "
                                    + " ,DescrizioneTipoMedico  "
                                    + " ,DataCessazione  "
                                    + " ,TimestampUltimaModifica  "
                                    + " ,CodiceDistretto  "
                                    + " ,TelefonoPerAssistiti  "
                                    + " FROM AppCn_Medici_Tab "
                                    + " WHERE Codiceinterno IN ({0})", inExpression);
                                using (DataTable table = dbManager.Fill(command))
                                {
                                    for (int i = 0; i < table.Rows.Count; i++)
                                    {
                                        // Rows are matched on the integer Codiceinterno against
                                        // CodiceMedicoMMG and fill the patient's MedicoMMG object.
                                        int thisCode = DataHelper.CastField<int>(table.Rows[i], "Codiceinterno");
                                        foreach (X1V1Patient patientTemp in result)
                                        {
                                            if (patientTemp.CodiceMedicoMMG == thisCode)
                                                LocalCommandHelper.FillDataMedico(patientTemp.MedicoMMG, table.Rows[i]);
                                        }
                                    }
                                }
                            }


                        }
                    }
                }
                #endregion

                // After a gateway exception absorbed above, result can be null here.
                return result;
                #endregion
            }
            catch (X1V1GatewayException gex)
            {
                // Gateway exceptions, including the Warning that carries local fallback rows, are
                // passed on unchanged, so their level, origin and attached list reach the caller.
                throw gex;
            }
            catch (Exception ex)
            {
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    "Errore in PatientManager_FindPatients", ex);
            }
            #endregion
        }

        /// <summary>
        /// Runs raw select text against the local registry without any strategy check; the current
        /// LocalDbConnectionStringBuilder, even when null, is handed straight to
        /// LocalCommandHelper.
        /// </summary>
        internal X1V1PatientList FindPatientsOnLocalDatabase(string command)
        {
            LocalCommandHelper commandHelper = new LocalCommandHelper(this.LocalDbConnectionStringBuilder, this);
            return commandHelper.ExecuteLocalCommand(PatientManager_OperationType.Select, command);
        }

        /// <summary>
        /// Performs one remote search: builds the HL7 query from the patient's fields and the
        /// configured authorities, wraps it in SOAP, applies HandleSecurity, sends it and parses
        /// the HL7 reply. The reply is parsed before its acknowledgement is checked, so even a
        /// refused query produces a list, which is attached to the exception thrown for a non-AA
        /// outcome. Business errors become Warning and all others Error, both with origin X1V1, so
        /// FindPatients treats either as a fallback case.
        /// </summary>
        private X1V1PatientList FindPatientsOnX1V1(PatientManager_OperationType operationType, HL7Version HL7Ver, X1V1Patient patient, int top, bool searchFull)
        {
            //IIA - Implementa le funzionalità dell'IIA
            string WSactor = "IIA";

            string requestMessage = Hl7Helper.CreateHl7Message(operationType, HL7Ver, GatewayDLLVersion, this.IiaActorCode, this.AslSenderCode,
                patient, this.LHAAssigningAuthority, this.IdMasterAssigningAuthority, top, null, null, null);
            string soapMessage = SoapHelper.CreateSoapMessage(operationType, WSactor, requestMessage, UseSecurityFlag,
                this.IiaActorCode, WebServiceEndpoint.Version, searchFull);
            soapMessage = HandleSecurity(soapMessage);

            string response = string.Empty;

            try
            {
                // Gateway exceptions from sending keep their own level and origin. Any other
                // exception becomes Error/Internal, which still counts for fallback in
                // FindPatients because of its Error level.
                response = SendSoapMessage(soapMessage, WSactor, WebServiceEndpoint, null);
            }
            catch (X1V1GatewayException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    "Errore durante l'invio del messaggio SOAP", ex);
            }

            string hl7Response = SoapHelper.GetHl7Response(response, operationType);

            Hl7Helper messageHelper = new Hl7Helper(this.LocalDbConnectionStringBuilder, this);

            // HL7v23 replies are parsed by Parse_RSPK21_Response in this class; every other
            // version uses Hl7Helper.GetPatientList.
            X1V1PatientList thisPatientList = (HL7Ver == HL7Version.HL7v23) ?
                Parse_RSPK21_Response(hl7Response) : messageHelper.GetPatientList(hl7Response);



            // The flat DataTable view is built before the outcome check, so it is also present on
            // lists attached to exceptions.
            thisPatientList.Table = LocalCommandHelper.FromX1V1PatientListToDataTable(thisPatientList);


            string outOfWarning = string.Empty;
            string outCode;
            bool isBusinessError = false;
            // GetACKResponse returns the acknowledgement code and reports the text, the numeric
            // code and whether the failure is a business error through its out parameters.
            thisPatientList.Hl7QueryResultOutcome = Hl7Helper.GetACKResponse(hl7Response, HL7Ver, out outOfWarning, out outCode, out isBusinessError);
            thisPatientList.Hl7QueryResultDescription = outOfWarning;
            try
            {
                // A missing or non-numeric code leaves Hl7QueryResultCode at its default instead
                // of failing the search.
                thisPatientList.Hl7QueryResultCode = Convert.ToInt32(outCode);
            }
            catch { }

            // Any outcome other than AA counts as failure. The message is the description followed
            // by the code in parentheses: description "X" with code 7 gives "X (7)".
            if (thisPatientList.Hl7QueryResultOutcome != "AA")
                throw new X1V1GatewayException(isBusinessError ? ExceptionLevel.Warning : ExceptionLevel.Error, ExceptionOrigin.X1V1,
                    string.Format("{0} ({1})", thisPatientList.Hl7QueryResultDescription, thisPatientList.Hl7QueryResultCode),
                    thisPatientList, (Exception)null, null, thisPatientList.Hl7QueryResultCode.ToString(), null, null);
           
            return thisPatientList;
        }

        /// <summary>
        /// Effettua la SYNCHRONIZZAZIONE della singola anagrafica selezionata in locale (se la stringa di connessione al DB locale è impostata)
        /// 
        /// Questo comando verifica inoltre che l'id della query a X1V1 specificato (idPersona, TesseraSanitaria oppure CodiceFiscale, a seconda del filtro applicato)
        /// sia univoco SU X1V1 (ritorna errore se vi sono piu` assistiti).
        /// </summary>
        /// <returns>PatientManager_X1V1PatientList con gli assistiti sincronizzati</returns>
        internal X1V1PatientList SynchronizePatient(string patientIdentifier, PatientManager_PatientIdentifierType patientIdentifierType)
        {
            // Passing -1 as the age threshold disables reuse by age, because that check needs a
            // positive value. Together with false, an existing local record is always refreshed
            // from the remote registry.
            return SynchronizePatient(patientIdentifier, patientIdentifierType, false, -1);
        }

        /// <summary>
        /// Effettua la SYNCHRONIZZAZIONE della singola anagrafica selezionata in locale (se la stringa di connessione al DB locale è impostata)
        /// 
        /// Se onlyIfNotPresentInLocal è true, l'assistito già presente in locale non viene aggiornato (evitando quindi di fatto inutili aggiornamenti)
        /// 
        /// Questo comando verifica inoltre che l'id della query a X1V1 specificato (idPersona, TesseraSanitaria oppure CodiceFiscale, a seconda del filtro applicato)
        /// sia univoco SU X1V1 (ritorna errore se vi sono piu` assistiti).
        /// </summary>
        /// <returns>PatientManager_X1V1PatientList con gli assistiti sincronizzati o letti dal DB locale</returns>
        internal X1V1PatientList SynchronizePatient(string patientIdentifier, PatientManager_PatientIdentifierType patientIdentifierType, bool onlyIfNotPresentInLocal)
        {
            // With onlyIfNotPresentInLocal true, a single local match is returned as it is and the
            // remote registry is not asked for it; -1 again disables the age check.
            return SynchronizePatient(patientIdentifier, patientIdentifierType, onlyIfNotPresentInLocal, -1);
        }

        /// <summary>
        /// Effettua la SYNCHRONIZZAZIONE della singola anagrafica selezionata in locale (se la stringa di connessione al DB locale è impostata)
        /// 
        /// L'assistito NON VIENE AGGIORNATO SU DB LOCALE se l'ultima sincronizzazione locale è piu` recente di onlyIfSynchIsOlderThan millisecondi.
        /// 
        /// Questo comando verifica inoltre che l'id della query a X1V1 specificato (idPersona, TesseraSanitaria oppure CodiceFiscale, a seconda del filtro applicato)
        /// sia univoco SU X1V1 (ritorna errore se vi sono piu` assistiti).
        /// </summary>
        /// <returns>PatientManager_X1V1PatientList con gli assistiti sincronizzati o letti dal DB locale</returns>
        internal X1V1PatientList SynchronizePatient(string patientIdentifier, PatientManager_PatientIdentifierType patientIdentifierType, int onlyIfSynchIsOlderThan)
        {
            // Reuse depends only on age: a local record synchronized less than
            // onlyIfSynchIsOlderThan milliseconds ago is returned without contacting the remote
            // registry.
            return SynchronizePatient(patientIdentifier, patientIdentifierType, false, onlyIfSynchIsOlderThan);
        }

        /// <summary>
        /// Copies patients from the remote registry into the local one. It first turns the
        /// identifier into IdPersona values, remotely for TesseraSanitaria or CodiceFiscale and
        /// directly for IdPersona. Then, for each IdPersona, it either reuses the local row or
        /// fetches the record remotely by IdPersona and inserts or updates it locally. It needs a
        /// local database, a strategy other than X1V1Only, and non-empty ModifyUser and
        /// ModifySource. Every failure leaves as X1V1GatewayException and is logged once by the
        /// outer catch.
        /// </summary>
        private X1V1PatientList SynchronizePatient(string patientIdentifier, PatientManager_PatientIdentifierType patientIdentifierType, bool onlyIfNotPresentInLocal, int onlyIfSynchIsOlderThan)
        {
            #region try
            try
            {
                try
                {
                    #region checkParameters
                    // These checks run before anything is sent, so a misconfigured manager fails
                    // without contacting either store.
                    if (CurrentAccessStrategy == PatientManager_AccessStrategy.X1V1Only || this.LocalDbConnectionStringBuilder == null)
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
                            "Errore: e` stato invocato PatientManager_SynchronizePatient ma la strategia non prevede la presenza del database locale, "
                            + "oppure la connection string non e` stata impostata");

                    if (String.IsNullOrEmpty(this.ModifyUser) || String.IsNullOrEmpty(this.ModifySource))
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "User e/o Source non specificati");
                    #endregion

                    string LocalSelectQuery = String.Empty;
                    string X1V1SelectQuery = String.Empty;

                    X1V1PatientList listOnX1V1;

                    #region Build queries parameters (local and remote)
                    if (patientIdentifierType != PatientManager_PatientIdentifierType.IdPersona)
                    {
                        // For these types the enum name doubles as the local column name.
                        // TesseraSanitaria with value AB'12 gives SELECT * FROM Anagrafe WHERE
                        // TesseraSanitaria='AB''12': apostrophes are doubled and null is treated
                        // as empty.
                        LocalSelectQuery = String.Format("SELECT * FROM Anagrafe WHERE {0}='{1}'", patientIdentifierType.ToString(),
                            (patientIdentifier ?? String.Empty).Replace("'", "''"));

                        // Only TesseraSanitaria and CodiceFiscale set a filter field. The remote
                        // search uses HL7v23, and the patients it returns supply the IdPersona
                        // values handled in the loop below.
                        X1V1PatientQueryFilter filter = new X1V1PatientQueryFilter();
                        if (patientIdentifierType == PatientManager_PatientIdentifierType.TesseraSanitaria)
                            filter.TesseraSanitaria = patientIdentifier;
                        else if (patientIdentifierType == PatientManager_PatientIdentifierType.CodiceFiscale)
                            filter.CodiceFiscale = patientIdentifier;
                        // This writes X1V1Only into the manager's own strategy before searching,
                        // so the lookup cannot be answered from the local copy. The previous
                        // strategy is restored after the search.
                        PatientManager_AccessStrategy previousStrategy = this.CurrentAccessStrategy;
                        this.CurrentAccessStrategy = PatientManager_AccessStrategy.X1V1Only;
                        try
                        {
                            // No maxResults is passed, so the remote search may return several
                            // patients, and each of them is synchronized by the loop.
                            listOnX1V1 = this.FindPatients(filter, PatientManager_AdditionalInfo.None, HL7Version.HL7v23);
                        }
                        finally
                        {
                            this.CurrentAccessStrategy = previousStrategy;
                        }
                    }
                    else
                    {
                        X1V1Patient tempPatient = new X1V1Patient();
                        try
                        {
                            // For IdPersona no remote lookup is needed. A non-numeric identifier
                            // fails at once with an Error/Internal exception, and the parsed long
                            // is written into the local query as a plain number.
                            tempPatient.IdPersona = Convert.ToInt64(patientIdentifier);
                        }
                        catch { throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, String.Format("Id aziendale assistito non valido: {0}", patientIdentifier)); }
                        LocalSelectQuery = String.Format("SELECT * FROM Anagrafe WHERE IdPersona={0}", tempPatient.IdPersona);

                        listOnX1V1 = new X1V1PatientList();
                        listOnX1V1.Add(tempPatient);
                    }
                    #endregion

                    #region process
                    //LISTA DI RITORNO (SUCCESSI)
                    X1V1PatientList ret = new X1V1PatientList();
                    bool ExceptionTimestampUltimoAggiornamentoLocale = false;


                    // Each pass handles one remote IdPersona, while the local select text stays
                    // the one built from the caller's identifier.
                    foreach (X1V1Patient patientOnX1V1 in listOnX1V1)
                    {
                        LocalCommandHelper commandHelper = new LocalCommandHelper(this.LocalDbConnectionStringBuilder, this);
                        // The local lookup runs before any remote fetch, so a recent or accepted
                        // local copy can be returned without a second remote call.
                        X1V1PatientList listOnLocalDb = commandHelper.ExecuteLocalCommand(PatientManager_OperationType.Select, LocalSelectQuery);

                        //in caso in cui l'anagrafica sia già presente in locale, viene aggiornata solo se 
                        //onlyIfNotPresentInLocal è false e non è ancora passato un certo quantitativo di tempo dall'ultima SYNCH
                        bool UseLocal = listOnLocalDb.Count == 1;

                        // The ternary reads as (threshold > 0 && timestamp present) ? compare :
                        // false. With a threshold of 60000 and a last sync at 10:00:00, a call at
                        // 10:00:30 compares 10:01:00 with the current time, gets a positive result
                        // and reuses the local row; a call at 10:01:30 refreshes it. A row without
                        // a timestamp is always refreshed.
                        if (UseLocal && !onlyIfNotPresentInLocal)
                            UseLocal = onlyIfSynchIsOlderThan > 0 &&
                                listOnLocalDb[0].TimestampUltimaSincronizzX1V1.HasValue ? 
                                DateTime.Compare(listOnLocalDb[0].TimestampUltimaSincronizzX1V1.Value.AddMilliseconds(onlyIfSynchIsOlderThan), DateTime.Now) > 0 : false;

                        if (UseLocal)
                        {
                            //aggiungo alla lista dei risultati
                            ret.Add(listOnLocalDb[0]);
                        }
                        else
                        {
                            // Fetching by IdPersona returns the full remote record, and that
                            // record is what gets written locally.
                            X1V1PatientQueryFilter filter = new X1V1PatientQueryFilter();
                            filter.IdPersona = patientOnX1V1.IdPersona;
                            PatientManager_AccessStrategy strategyBeforeFetch = this.CurrentAccessStrategy;
                            this.CurrentAccessStrategy = PatientManager_AccessStrategy.X1V1Only;
                            X1V1PatientList remoteList;
                            try
                            {
                                // A result other than exactly one patient aborts the whole
                                // synchronization. Patients already handled in earlier passes keep
                                // their committed local writes.
                                remoteList = this.FindPatients(filter, PatientManager_AdditionalInfo.None, HL7Version.HL7v23);
                            }
                            finally
                            {
                                this.CurrentAccessStrategy = strategyBeforeFetch;
                            }

                            //verifica che ci sia un solo assistito sul DB principale
                            if (remoteList.Count != 1)
                                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                                    String.Format("Trovato su X1V1 zero o piu` di un assistito con IdPersona={0} mentre ne era previsto uno", patientOnX1V1.IdPersona));

                            //ricerca su DB locale
                            listOnLocalDb = commandHelper.ExecuteLocalCommand(PatientManager_OperationType.Select, LocalSelectQuery);

                            // The local table is read again after the remote call, so the choice
                            // between insert and update reflects its current state rather than the
                            // lookup at the top of the loop.
                            if (listOnLocalDb.Count == 0)
                            {
                                // A new local row records the caller as both creator and last
                                // modifier and stores the synchronization time, which later calls
                                // use for the age check.
                                remoteList[0].UtenteInserimento = this.ModifyUser;
                                remoteList[0].FonteInserimento = this.ModifySource;
                                remoteList[0].UtenteUltimaModifica = this.ModifyUser;
                                remoteList[0].FonteUltimaModifica = this.ModifySource;
                                remoteList[0].TimestampUltimaSincronizzX1V1 = DateTime.Now;
                                InsertPatientLocal(remoteList[0]);
                                ret.Add(remoteList[0]);
                            }
                            else if (listOnLocalDb.Count == 1)
                            {
                                // An existing row keeps its creator, while its last-modifier
                                // fields receive the reserved (X1V1) marker, showing that the row
                                // was refreshed from the remote registry.
                                remoteList[0].UtenteUltimaModifica = PatientManager_X1V1UserAndSource;
                                remoteList[0].FonteUltimaModifica = PatientManager_X1V1UserAndSource;
                                remoteList[0].TimestampUltimaSincronizzX1V1 = DateTime.Now;
                                UpdatePatientLocal(remoteList[0]);
                                ret.Add(remoteList[0]);
                            }
                            else
                            {
                                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                                    String.Format("Trovato su DB locale piu` di un assistito con IdPersona={0} mentre era previsto uno solo", patientOnX1V1.IdPersona));
                            }
                        }


                    }
                    #endregion

                    if (ExceptionTimestampUltimoAggiornamentoLocale)
                        throw new X1V1GatewayException(ExceptionLevel.Warning, ExceptionOrigin.Internal,
                            "Uno o piu` assistiti non sono stati sincronizzati in quanto modificati piu` recentemente in locale rispetto a X1V1", (Exception)null, ret);

                    return ret;


                }
                catch (X1V1GatewayException gex)
                {
                    throw gex;
                }
                catch (Exception ex)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                        "Errore in PatientManager_SynchronizePatient", ex);
                }
            }
            #endregion

            #region catch
            catch (Exception ex)
            {
                // Logging happens only here, once per failure, after the inner catch has turned
                // every exception into an X1V1GatewayException.
                LogException(ex);
                throw ex;
            }
            #endregion
        }

        /// <summary>
        /// Da idPersona ottiene un IdMaster
        /// </summary>
        /// <returns>l'id master se presente, null se non presente o se l'id persona non è stato trovato</returns>
        public string GetIdMasterFromIdPersona(long idPersona)
        {
            // An empty string comes back when neither store has the patient or the record has no
            // IdMaster; two matching records cause an error.
            return PatientManager_GetIdentifierFromIdentifier(idPersona.ToString(), PatientManager_ConvertibleIdentifierType.IdPersona, PatientManager_ConvertibleIdentifierType.IdMaster, true);
        }

        /// <summary>
        /// Da idPersona ottiene un idRegionalePersona
        /// </summary>
        /// <returns>l'id regionale persona se presente, null se non presente o se l'id persona non è stato trovato</returns>
        public string GetIdRegionalePersonaFromIdPersona(long idPersona)
        {
            return PatientManager_GetIdentifierFromIdentifier(idPersona.ToString(), PatientManager_ConvertibleIdentifierType.IdPersona, PatientManager_ConvertibleIdentifierType.IdRegionalePersona, true);
        }


        /// <summary>
        /// Da idMaster ottiene un idPersona
        /// </summary>
        /// <returns>l'id persona se presente, null se non presente o se l'id master non è stato trovato</returns>
        public long? GetIdPersonaFromIdMaster(string idMaster)
        {
            // Convert.ToInt64 throws on an empty string and the catch turns that into null, so a
            // patient that is not found comes out as null. For example, no record gives "" and
            // then null, while a record with IdPersona 42 gives "42" and then 42.
            string tmp = PatientManager_GetIdentifierFromIdentifier(idMaster, PatientManager_ConvertibleIdentifierType.IdMaster, PatientManager_ConvertibleIdentifierType.IdPersona, false);
            long? ret;
            ret = null;
            try
            {
                ret = Convert.ToInt64(tmp);
            }
            catch { ret = null; }
            return ret;
        }

         /// <summary>
        /// Da Id regionale persona persona ottiene un idPersona
        /// </summary>
        /// <returns>l'id persona se presente, null se non presente o se l'id regionale persona non è stato trovato</returns>
        public long? GetIdPersonaFromIdRegionalePersona(string idRegionalePersona)
        {
            // Same conversion as above: an empty or non-numeric result becomes null.
            string tmp = PatientManager_GetIdentifierFromIdentifier(idRegionalePersona, PatientManager_ConvertibleIdentifierType.IdRegionalePersona, PatientManager_ConvertibleIdentifierType.IdPersona, false);
            long? ret;
            ret = null;
            try
            {
                ret = Convert.ToInt64(tmp);
            }
            catch { ret = null; }
            return ret;
        }

        /// <summary>
        /// Maps one identifier to another through a single patient record. Exactly one side of the
        /// conversion must be IdPersona, so IdPersona to IdPersona and IdMaster to
        /// IdRegionalePersona are both refused. The local registry is searched first when the
        /// strategy and connection allow it, and the remote registry only when the local search
        /// finds nothing.
        /// </summary>
        private string PatientManager_GetIdentifierFromIdentifier(
            string fromIdentifier, PatientManager_ConvertibleIdentifierType fromIdentifierType,
            PatientManager_ConvertibleIdentifierType toIdentifierType,
            bool useFullIIAVersion)
        {

            #region try
            try
            {
                try
                {
                    #region checkParameters
                    if (
                        (fromIdentifierType == PatientManager_ConvertibleIdentifierType.IdPersona && toIdentifierType == PatientManager_ConvertibleIdentifierType.IdPersona)
                        ||
                        (fromIdentifierType != PatientManager_ConvertibleIdentifierType.IdPersona && toIdentifierType != PatientManager_ConvertibleIdentifierType.IdPersona)
                        )
                    {
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                            String.Format("Conversione non supportata da {0} a {1}", fromIdentifierType.ToString(), toIdentifierType.ToString()));
                    }
                    #endregion


                    // TOP 2 is enough to tell one match from several. An IdPersona goes in
                    // unquoted as a number; any other identifier is quoted with apostrophes
                    // doubled, so AB'C becomes 'AB''C'. The enum name is used as the column name.
                    string LocalSelectQuery = String.Format("SELECT TOP 2 * FROM Anagrafe WHERE {0}={1}", fromIdentifierType.ToString(),
                        fromIdentifierType == PatientManager_ConvertibleIdentifierType.IdPersona ? fromIdentifier : "'" + (fromIdentifier ?? String.Empty).Replace("'", "''") + "'");

                    X1V1PatientList listFound = null;
                    bool existentOnLocal = false;

                    // existentOnLocal records that the local store was searched, and it chooses
                    // which store the duplicate error below names.
                    if (this.CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only && this.LocalDbConnectionStringBuilder != null)
                    {
                        existentOnLocal = true;
                        LocalCommandHelper commandHelper = new LocalCommandHelper(this.LocalDbConnectionStringBuilder, this);
                        listFound = commandHelper.ExecuteLocalCommand(PatientManager_OperationType.Select, LocalSelectQuery);
                    }

                    if (listFound == null || listFound.Count == 0) //non trovato su DB locale, faccio la query al DB principale
                    {
                        string remoteQueryCommand = string.Empty;
                        //per semplicità usiamo la ricerca generica
                        X1V1PatientQueryFilter filter = new X1V1PatientQueryFilter();
                        // A non-numeric IdPersona is swallowed, leaving that filter field unset.
                        switch (fromIdentifierType)
                        {
                            case PatientManager_ConvertibleIdentifierType.IdMaster:
                                filter.IdMaster = fromIdentifier;
                                break;
                            case PatientManager_ConvertibleIdentifierType.IdPersona:
                                try
                                {
                                    filter.IdPersona = Convert.ToInt64(fromIdentifier);
                                }
                                catch { }
                                break;
                            case PatientManager_ConvertibleIdentifierType.IdRegionalePersona:
                                filter.IdRegionalePersona = fromIdentifier;
                                break;
                        }

                        // The strategy is forced to X1V1Only here too, before the remote lookup.
                        // The previous strategy is restored after the lookup.
                        PatientManager_AccessStrategy previousStrategy = this.CurrentAccessStrategy;
                        this.CurrentAccessStrategy = PatientManager_AccessStrategy.X1V1Only;
                        try
                        {
                            // At most two remote results are requested, again enough to detect
                            // ambiguity, and the reply is parsed by the HL7v23 parser.
                            listFound = this.FindPatients(filter,
                                PatientManager_AdditionalInfo.None,
                                HL7Version.HL7v23,
                                2);
                        }
                        finally
                        {
                            this.CurrentAccessStrategy = previousStrategy;
                        }
                    }

                    // Zero matches give an empty string, one match gives the requested field,
                    // which can itself be null or empty when the record lacks it, and more than
                    // one match is an error.
                    if (listFound.Count == 0)
                    {
                        return string.Empty;
                    }
                    else if (listFound.Count == 1)
                    {
                        switch (toIdentifierType)
                        {
                            case PatientManager_ConvertibleIdentifierType.IdPersona:
                                // A null IdPersona prints as an empty string, which the public
                                // converters then turn into null.
                                return listFound[0].IdPersona.ToString();
                            case PatientManager_ConvertibleIdentifierType.IdMaster:
                                return listFound[0].IdMaster;
                            case PatientManager_ConvertibleIdentifierType.IdRegionalePersona:
                                return listFound[0].IdRegionalePersona;
                            default:
                                // NotImplementedException from here is rewrapped as Error/Internal
                                // by the catch below.
                                throw new NotImplementedException("Conversione non supportata verso " + toIdentifierType.ToString());
                        }
                    }
                    else
                    {
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                            String.Format("Trovato su {0} piu` di un assistito con {1}={2} mentre era previsto uno solo",
                            existentOnLocal
                            ? "DB locale" : "X1V1",
                            fromIdentifierType.ToString(), fromIdentifier));
                    }

   
                }
                catch (X1V1GatewayException gex)
                {
                    throw gex;
                }
                catch (Exception ex)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                        "Errore in GetIdFromIdPersona", ex);
                }
            }
            #endregion

            #region catch
            catch (Exception ex)
            {
                LogException(ex);
                throw ex;
            }
            #endregion
        }

        /// <summary>
        /// INSERIMENTO DI UN NUOVO ASSISTITO: Effettua la INSERT-OBJECT sul database di X1V1 e, se previsto dalla strategia impostata, anche sul DB locale
        /// </summary>
        /// <returns>id persona, o null se fallito</returns>
        public long? InsertPatient(X1V1Patient patient, HL7Version HL7Ver = HL7Version.HL7v25)
        {
            // The HL7 reply kept for debugging is thrown away by this overload.
            string debugResponse;
            return InsertPatient(patient, HL7Ver, out debugResponse);
        }


        /// <summary>
        /// Sends an insert to the remote registry and, when the strategy is not X1V1Only, also
        /// writes the patient locally with a log row. If the send fails under a local strategy, a
        /// local IdPersona is generated, the patient is stored locally only, with status
        /// Error_Connection, and a Warning is thrown; the new id is then on the patient object, not
        /// in a return value. A refusal reported by the server never leads to local storage.
        /// </summary>
        internal long? InsertPatient(X1V1Patient patient, HL7Version HL7Ver, out string debugResponse)
        {
            // HL7v23 inserts are accepted only with X1V1Only; every strategy that writes locally
            // must use another version.
            if (HL7Ver == Eu.Teltaza.X1V1Gateway.HL7Version.HL7v23 && CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only)
            {
                throw new X1V1GatewayException("PatientManager v.2.5: funzionamento ESCLUSIVAMENTE con AccessStrategy X1V1Only!");
            }

            //UTENTE E SOURCE
            if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only && (String.IsNullOrEmpty(this.ModifyUser) || String.IsNullOrEmpty(this.ModifySource)))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "User e/o Source non specificati");

            // The caller's user and source become both creator and last modifier on the object, so
            // the HL7 message and the local row carry the same values.
            patient.UtenteUltimaModifica = patient.UtenteInserimento = this.ModifyUser;
            patient.FonteUltimaModifica = patient.FonteInserimento = this.ModifySource;

            string response = String.Empty;
            debugResponse = String.Empty;

            string soapMessage = String.Empty;
            DateTime? timestampUltimaSync = null;
            string LocalDbInsertErrorDescription = null;
            string LocalDbInsertLogElaboratoEsito = null;

            bool useLocalDb = false;

            if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only)
            {
                // Local storage is decided before anything is sent: under a local strategy an
                // empty local connection string stops the insert here, before the remote call.
                if (String.IsNullOrEmpty(LocalDbConnectionString))
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
                        "Attenzione! Stringa di connessione all'Anagrafe Locale non configurata correttamente. Verificare le configurazioni." +
                        "Operazione di INSERT annullata");
                else
                    useLocalDb = true;
            }


            //IIA - Implementa le funzionalità dell'IIA
            string WSactor = "IIA";
            // Everything below is guarded, so gateway exceptions pass through unchanged and any
            // other failure is logged and wrapped with the insert error resource text.
            try
            {
                #region checkParameters
                //CONTROLLO PARAMETRI
                if (String.IsNullOrEmpty(patient.Cognome) || String.IsNullOrEmpty(patient.Nome)
                        || patient.DataNascita <= DateTime.MinValue
                        || String.IsNullOrEmpty(patient.Sesso)
                        || patient.CodiceInternoComuneNascita == null || patient.CodiceInternoComuneNascita <= 0
                        || String.IsNullOrEmpty(patient.CodiceInternoNazionalita))
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
                        "Il set minimo di dati per la INSERT non è stato valorizzato! Verificare: Cognome/Nome/Sesso/Data e Comune di Nascita/Nazionalità\u00A0" );

                // Trimming and upper-casing the fiscal code change the caller's object before the
                // message is built, so the HL7 request and the local row carry the same normalized
                // values.
                patient.Cognome = patient.Cognome.Trim();
                patient.Nome = patient.Nome.Trim();
                patient.Sesso = patient.Sesso.Trim();
                if (!String.IsNullOrEmpty(patient.CodiceFiscale))
                    patient.CodiceFiscale = patient.CodiceFiscale.ToUpper();
                #endregion

                // top is 0 and the three merge arguments are null, because they only matter for
                // queries and merges.
                string requestMessage = Hl7Helper.CreateHl7Message(PatientManager_OperationType.Insert, HL7Ver, GatewayDLLVersion, this.IiaActorCode, this.AslSenderCode,
                    patient, this.LHAAssigningAuthority, this.IdMasterAssigningAuthority, 0, null, null, null);
                soapMessage = SoapHelper.CreateSoapMessage(PatientManager_OperationType.Insert, WSactor, requestMessage, UseSecurityFlag,
                    this.IiaActorCode, WebServiceEndpoint.Version, false);
                soapMessage = HandleSecurity(soapMessage);

                Exception ex = null;

                try
                {
                    #region invoke
                    response = SendSoapMessage(soapMessage, WSactor, WebServiceEndpoint, null);

                    //ESTRAGGO LA RISPOSTA
                    #region parsing
                    string hl7Response = SoapHelper.GetHl7Response(response, PatientManager_OperationType.Insert);
                    debugResponse = hl7Response;

                    Hl7Helper messageHelper = new Hl7Helper(this.LocalDbConnectionStringBuilder, this);

                    string outputMessage;
                    string outputCode;
                    bool isBusinessError;
                    string IsACK = Hl7Helper.GetACKResponse(hl7Response, HL7Ver, out outputMessage, out outputCode, out isBusinessError);

                    // Non-empty report text means the server refused the insert. useLocalDb is
                    // cleared before throwing because this throw lands in the catch just below,
                    // which would otherwise treat it like a failed connection and store the
                    // patient locally; with the flag cleared, that catch rethrows.
                    if (!String.IsNullOrEmpty(outputMessage))
                    {
                        if (useLocalDb)
                        {
                            useLocalDb = false;
                            outputMessage += ". Nessun inserimento effettuato sull'Anagrafe Locale";
                        }
                        throw new X1V1GatewayException(isBusinessError ? ExceptionLevel.Warning : ExceptionLevel.Error, ExceptionOrigin.X1V1,
                            (isBusinessError ? "Warning: " : "Errore ritornato dal server: ") + outputMessage);
                    }

                    // The IdPersona assigned by the remote registry is read from the reply and
                    // written onto the patient, and both the local insert and the return value use
                    // it.
                    patient.IdPersona = messageHelper.GetIdPersona(hl7Response);
                    #endregion 

                    timestampUltimaSync = DateTime.Now;
                    // Ok_Sent marks the local log row as already delivered to the remote registry.
                    LocalDbInsertLogElaboratoEsito = PatientManager_LogTableRecordStatus.Ok_Sent.ToString();
                    LocalDbInsertErrorDescription = null;
                    #endregion
                }
                catch (Exception ex1)
                {

                    // Any failure of sending or parsing arrives here, including the refusal thrown
                    // above; fallback happens only under a local strategy with local storage still
                    // enabled.
                    if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only)
                    {
                        if (useLocalDb)
                        {
                            //in questo caso non è stato possibile inviarlo: bisognerà salvarlo solo in locale
                            ex = ex1;
                            timestampUltimaSync = DateTime.Now;
                            LocalDbInsertLogElaboratoEsito = PatientManager_LogTableRecordStatus.Error_Connection.ToString();
                            LocalDbInsertErrorDescription = ex1.ToString();

                            //bisognerà impostare arbitrariamente l'id persona
                            patient.IdPersona = GetNewUniqueId();
                            // GetNewUniqueId gives null after any database error; in that case the
                            // insert stops here, with nothing stored remotely or locally.
                            if (patient.IdPersona == null)
                            {
                                useLocalDb = false;
                                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                                    "Impossibile generare idPersona locale. Operazione annullata");
                            }
                        }
                        else
                            throw;
                    }
                    else
                        throw;
               }

                //SALVATAGGIO ANCHE SU DATABASE LOCALE

                if (useLocalDb)
                {
                    // Runs after either outcome: with Ok_Sent after a remote success, or with
                    // Error_Connection and the exception text after a failed send. If this local
                    // write fails, it throws, and a remote insert that has already succeeded is
                    // not undone.
                    InsertPatientLocal(patient, LocalDbInsertErrorDescription, LocalDbInsertLogElaboratoEsito);

                    // The Warning is thrown only after the local row has been committed, so the
                    // data is stored when the caller learns of the degraded result. The return
                    // statement is skipped, and patient.IdPersona holds the locally generated id.
                    if (ex != null)
                        throw new X1V1GatewayException(ExceptionLevel.Warning, ExceptionOrigin.Internal,
                            "Sì è verificato un errore durante l'inserimento su X1V1. Il record è stato inserito solo in Anagrafe Locale", ex);
                }

            }
            catch (X1V1GatewayException)
            {
                // Gateway exceptions, including refusals and the fallback Warning, pass through
                // unchanged; only unexpected exceptions are logged and wrapped.
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    X1V1GatewayLangResources.INSERT_INTERNAL_ERROR + ". " + X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED, ex);
            }


            return patient.IdPersona;
        }

        /// <summary>
        /// Asks the local stored procedure prg_CreaIdAnagrafeUnivoco for a new id through an output
        /// parameter. Any error is logged and turned into null, and the finally block closes the
        /// connection on both paths. InsertPatient calls it only after a failed remote insert.
        /// </summary>
        private long? GetNewUniqueId()
        {
            #region codice
            X1V1GatewayConnection conWMan = new X1V1GatewayConnection(LocalDbConnectionStringBuilder);
            DatabaseManager DbManager = conWMan.DbMan;

            long? ret = null;
            try
            {
                DbManager.OpenConnection();
                DbCommand command = DbManager.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "prg_CreaIdAnagrafeUnivoco";
                command.Parameters.Add(DbManager.GetParameter("@IdUnivoco", DbType.Int64));
                command.Parameters["@IdUnivoco"].Direction = ParameterDirection.Output;
                DbManager.ExecuteNonQuery(command);
                // The output parameter is read only after ExecuteNonQuery has run the procedure,
                // because its value is available only once the command has executed.
                ret = Convert.ToInt32(DbManager.ParameterOutputValue(command, "@IdUnivoco"));
            }
            catch (Exception ex)
            {
                LogException(ex);
                ret = null;
            }
            finally
            {
                DbManager.CloseConnection();
            }

            return ret;
            #endregion
        }

        /// <summary>
        /// Esegue l'inserimento dell'assistito SOLO SU DATABASE LOCALE. 
        /// Prima di chiamare questo metodo effettuare la valorizzazione dell'idPersona.
        /// </summary>
        public void InsertPatientLocal(X1V1Patient patient)
        {
            // The caller must have set IdPersona before this call; the log row gets status Ok_Sent
            // and no message.
            InsertPatientLocal(patient, null, PatientManager_LogTableRecordStatus.Ok_Sent.ToString());
        }

        /// <summary>
        /// Writes the patient into AppCn_Anagrafe_Tab and a matching row into
        /// Appcn_LogMsgAnagrafe_Tab inside one transaction; any failure rolls both back, is logged
        /// and is rethrown as Error/Internal. One command object runs both statements, so the log
        /// insert reuses every parameter bound for the first statement and adds only the
        /// log-specific ones.
        /// </summary>
        private void InsertPatientLocal(X1V1Patient patient, string LogElaboratoMsg, string LogelaboratoEsito)
        {
            #region codice

            // Taken once at the start, so LogElaborato holds the time the operation began,
            // separate from the timestamps read while parameters are bound.
            DateTime CurrentTimestampLogTableRecord = DateTime.Now;

            X1V1GatewayConnection conWMan = new X1V1GatewayConnection(LocalDbConnectionStringBuilder);
            DatabaseManager DbManager = conWMan.DbMan;

            bool rollback = false;

            try
            {

                //OPEN CONNECTION
                DbManager.OpenConnection();

                // The transaction makes the registry row and its log row appear together or not at
                // all.
                DbManager.BeginTransaction();

                #region inserimento x1v1 plus
                DbCommand command = DbManager.CreateCommand();
                command.Transaction = DbManager.Transaction;
                command.CommandType = CommandType.Text;
                // The position value 'E' is a literal in both statements; every other value is
                // bound as a parameter.
                command.CommandText =
                    @"INSERT INTO AppCn_Anagrafe_Tab  "

           + "  (IdPersona   "
           + "  ,PosizioneAssistenziale   "
           + "  ,TesseraSanitaria   "
           + "  ,CodiceFiscale  "
           + "  ,Cognome   "
           + "  ,Nome   "
           + "  ,Sesso   "
           + "  ,DataNascita   "
           + "  ,DataDecesso   "
           + "  ,DataImmigrazione  "
           + "  ,CodiceinternoComuneNascita  "
           + "  ,CodiceinternoNazionalita  "
           + "  ,CodiceinternoComResidenza  "
           + "  ,IndirizzoResidenza  "
           + "  ,CAPResidenza  "
           + "  ,CodiceZonaSubcomResidenza  "
           + "  ,DataDecorrenzaResidenza  "
           + "  ,CodiceRegioneASLResidenza  "
           + "  ,CodiceASLResidenza  "
           + "  ,CodiceDistrettoAslAssistenza  "
           + "  ,CodiceinternoComDomicilio  "
           + "  ,IndirizzoDomicilio  "
           + "  ,CAPDomicilio  "
           + "  ,CodiceZonaSubcomDomicilio  "
           + "  ,CodiceMedicoMMG  "
           + "  ,CodiceRegionaleMedicoMMG  "
           + "  ,CognomeNomeMedicoMMG  "
           + "  ,CodiceFiscaleMedicoMMG  "
           + "  ,DataSceltaMedicoMMG  "
           + "  ,CodiceRegioneASLAssistenza  "
           + "  ,CodiceASLAssistenza  "
           + "  ,DataInizioAssistenza  "
           + "  ,DataScadenzaAssistenza  "
           + "  ,DataTerminazioneAssistenza  "
           + "  ,CodiceDistrettoAslResidenza  "
           + "  ,Telefono1  "
           + "  ,Telefono2  "
           + "  ,Telefono3  "
           + "  ,IdRegionalePersona  "
           + "  ,IdMaster   "
           + "  ,Annullato   "
           + "  ,UtenteInserimento  "
           + "  ,FonteInserimento  "
           + "  ,TimestampInserimento  "
           + "  ,UtenteUltimaModifica  "
           + "  ,FonteUltimaModifica  "
           + "  ,TimestampUltimaModifica   "
           + "  ,TimestampUltimaSincronizzX1V1  " 
                
           + "  )   "
           + "VALUES  "
           + "  (@IdPersona  "
           + "  ,'E' "
           + "  ,@TesseraSanitaria  "
           + "  ,@CodiceFiscale  "
           + "  ,@Cognome "
           + "  ,@Nome "
           + "  ,@Sesso "
           + "  ,@DataNascita  "
           + "  ,@DataDecesso  "
           + "  ,@DataImmigrazione  "
           + "  ,@CodiceinternoComuneNascita "
           + "  ,@CodiceinternoNazionalita "
           + "  ,@CodiceinternoComResidenza "
           + "  ,@IndirizzoResidenza "
           + "  ,@CAPResidenza "
           + "  ,@CodiceZonaSubcomResidenza "
           + "  ,@DataDecorrenzaResidenza "
           + "  ,@CodiceRegioneASLResidenza "
           + "  ,@CodiceASLResidenza "
           + "  ,@CodiceDistrettoAslAssistenza "
           + "  ,@CodiceinternoComDomicilio "
           + "  ,@IndirizzoDomicilio "
           + "  ,@CAPDomicilio "
           + "  ,@CodiceZonaSubcomDomicilio "
           + "  ,@CodiceMedicoMMG "
           + "  ,@CodiceRegionaleMedicoMMG "
           + "  ,@CognomeNomeMedicoMMG "
           + "  ,@CodiceFiscaleMedicoMMG "
           + "  ,@DataSceltaMedicoMMG "
           + "  ,@CodiceRegioneASLAssistenza "
           + "  ,@CodiceASLAssistenza "
           + "  ,@DataInizioAssistenza "
           + "  ,@DataScadenzaAssistenza "
           + "  ,@DataTerminazioneAssistenza "
           + "  ,@CodiceDistrettoAslResidenza "
           + "  ,@Telefono1 "
           + "  ,@Telefono2 "
           + "  ,@Telefono3 "
           + "  ,@IdRegionalePersona "
           + "  ,@IdMaster "
           + "  ,@AnnullatoSiNo "
           + "  ,@UtenteInserimento "
           + "  ,@FonteInserimento "
           + "  ,@TimestampInserimento "
           + "  ,@UtenteUltimaModifica "
           + "  ,@FonteUltimaModifica "
           + "  , @TimestampUltimaModifica  "
           + "  , @TimestampUltimaSincronizzX1V1)";

                // ToUpper is called directly on Sesso, so it must be non-null here. TesseraSanitaria,
                // CodiceFiscale and CodiceFiscaleMedicoMMG may be null.
                command.Parameters.Add(DbManager.GetParameter("@IdPersona", DbType.Int64, patient.IdPersona));
                // Identifiers are upper-cased when present and bound as null otherwise.
                command.Parameters.Add(DbManager.GetParameter("@TesseraSanitaria", DbType.String, patient.TesseraSanitaria == null ? null : patient.TesseraSanitaria.ToUpper()));
                command.Parameters.Add(DbManager.GetParameter("@CodiceFiscale", DbType.String, patient.CodiceFiscale == null ? null : patient.CodiceFiscale.ToUpper()));
                // Names, addresses and the doctor's name go through TranslateToLHAFormat, the same
                // normalization FindPatients applies to search names, so stored and searched text
                // have the same form.
                command.Parameters.Add(DbManager.GetParameter("@Cognome", DbType.String, DataHelper.TranslateToLHAFormat(patient.Cognome)));
                command.Parameters.Add(DbManager.GetParameter("@Nome", DbType.String, DataHelper.TranslateToLHAFormat(patient.Nome)));
                command.Parameters.Add(DbManager.GetParameter("@Sesso", DbType.String, patient.Sesso.ToUpper()));
                command.Parameters.Add(DbManager.GetParameter("@DataNascita", DbType.DateTime, patient.DataNascita));
                command.Parameters.Add(DbManager.GetParameter("@DataDecesso", DbType.DateTime, patient.DataDecesso));
                command.Parameters.Add(DbManager.GetParameter("@DataImmigrazione", DbType.DateTime, patient.DataImmigrazione));
                command.Parameters.Add(DbManager.GetParameter("@CodiceInternoComuneNascita", DbType.Int32, patient.CodiceInternoComuneNascita));
                command.Parameters.Add(DbManager.GetParameter("@CodiceInternoNazionalita", DbType.String, patient.CodiceInternoNazionalita));
                command.Parameters.Add(DbManager.GetParameter("@CodiceinternoComResidenza", DbType.Int32, patient.CodiceInternoComuneResidenza));
                command.Parameters.Add(DbManager.GetParameter("@IndirizzoResidenza", DbType.String, DataHelper.TranslateToLHAFormat(patient.IndirizzoResidenza)));
                command.Parameters.Add(DbManager.GetParameter("@CAPResidenza", DbType.String, patient.CapResidenza));
                command.Parameters.Add(DbManager.GetParameter("@CodiceZonaSubcomResidenza", DbType.String, patient.CodiceZonaSubcomResidenza));
                command.Parameters.Add(DbManager.GetParameter("@DataDecorrenzaResidenza", DbType.DateTime, patient.DataDecorrenzaResidenza));
                command.Parameters.Add(DbManager.GetParameter("@CodiceRegioneASLResidenza", DbType.Int32, patient.CodiceRegioneASLResidenza));
                command.Parameters.Add(DbManager.GetParameter("@CodiceASLResidenza", DbType.Int32, patient.CodiceASLResidenza));
                command.Parameters.Add(DbManager.GetParameter("@CodiceDistrettoAslAssistenza", DbType.String, patient.CodiceDistrettoASLAssistenza));
                command.Parameters.Add(DbManager.GetParameter("@CodiceinternoComDomicilio", DbType.Int32, patient.CodiceInternoComuneDomicilio));
                command.Parameters.Add(DbManager.GetParameter("@IndirizzoDomicilio", DbType.String, DataHelper.TranslateToLHAFormat(patient.IndirizzoDomicilio)));
                command.Parameters.Add(DbManager.GetParameter("@CAPDomicilio", DbType.String, patient.CapDomicilio));
                command.Parameters.Add(DbManager.GetParameter("@CodiceZonaSubcomDomicilio", DbType.String, patient.CodiceZonaSubcomDomicilio));
                command.Parameters.Add(DbManager.GetParameter("@CodiceMedicoMMG", DbType.Int32, patient.CodiceMedicoMMG));
                command.Parameters.Add(DbManager.GetParameter("@CodiceRegionaleMedicoMMG", DbType.String, patient.CodiceRegionaleMedicoMMG));
                command.Parameters.Add(DbManager.GetParameter("@CognomeNomeMedicoMMG", DbType.String, DataHelper.TranslateToLHAFormat(patient.CognomeNomeMedicoMMG)));
                command.Parameters.Add(DbManager.GetParameter("@CodiceFiscaleMedicoMMG", DbType.String, patient.CodiceFiscaleMedicoMMG == null ? null : patient.CodiceFiscaleMedicoMMG.ToUpper()));
                command.Parameters.Add(DbManager.GetParameter("@DataSceltaMedicoMMG", DbType.DateTime, patient.DataSceltaMedicoMMG));
                command.Parameters.Add(DbManager.GetParameter("@CodiceRegioneASLAssistenza", DbType.Int32, patient.CodiceRegioneASLAssistenza));
                command.Parameters.Add(DbManager.GetParameter("@CodiceASLAssistenza", DbType.Int32, patient.CodiceASLAssistenza));
                command.Parameters.Add(DbManager.GetParameter("@DataInizioAssistenza", DbType.DateTime, patient.DataInizioAssistenza));
                command.Parameters.Add(DbManager.GetParameter("@DataScadenzaAssistenza", DbType.DateTime, patient.DataScadenzaAssistenza));
                command.Parameters.Add(DbManager.GetParameter("@DataTerminazioneAssistenza", DbType.DateTime, patient.DataTerminazioneAssistenza));
                command.Parameters.Add(DbManager.GetParameter("@CodiceDistrettoAslResidenza", DbType.String, patient.CodiceDistrettoASLResidenza));
                command.Parameters.Add(DbManager.GetParameter("@Telefono1", DbType.String, patient.Telefono1));
                command.Parameters.Add(DbManager.GetParameter("@Telefono2", DbType.String, patient.Telefono2));
                command.Parameters.Add(DbManager.GetParameter("@Telefono3", DbType.String, patient.Telefono3));
                command.Parameters.Add(DbManager.GetParameter("@IdRegionalePersona", DbType.String, patient.IdRegionalePersona));
                command.Parameters.Add(DbManager.GetParameter("@IdMaster", DbType.String, patient.IdMaster));
                // Every new row is stored with N in Annullato.
                command.Parameters.Add(DbManager.GetParameter("@AnnullatoSiNo", DbType.String, "N"));
                command.Parameters.Add(DbManager.GetParameter("@UtenteInserimento", DbType.String, patient.UtenteInserimento));
                command.Parameters.Add(DbManager.GetParameter("@FonteInserimento", DbType.String, patient.FonteInserimento));
                // The insertion and last-modification timestamps are read from the clock
                // separately while binding, so they can differ slightly.
                command.Parameters.Add(DbManager.GetParameter("@TimestampInserimento", DbType.DateTime, DateTime.Now));
                command.Parameters.Add(DbManager.GetParameter("@UtenteUltimaModifica", DbType.String, patient.UtenteUltimaModifica));
                command.Parameters.Add(DbManager.GetParameter("@FonteUltimaModifica", DbType.String, patient.FonteUltimaModifica));
                command.Parameters.Add(DbManager.GetParameter("@TimestampUltimaModifica", DbType.DateTime, DateTime.Now));
                // The sync timestamp is taken from the patient as it is; SynchronizePatient sets
                // it before calling, and its later age checks rely on it.
                command.Parameters.Add(DbManager.GetParameter("@TimestampUltimaSincronizzX1V1", DbType.DateTime, patient.TimestampUltimaSincronizzX1V1));

                DbManager.ExecuteNonQuery(command);
                #endregion

                #region inserimento log
                // LogDataInserimento reuses @TimestampUltimaModifica, and the number of attempts
                // is fixed at 1.
                command.CommandText =
                        "INSERT INTO Appcn_LogMsgAnagrafe_Tab "
                   + "  (LogOperazione   "
                   + "  ,LogElaborato   "
                   + "  ,LogUtente   "
                   + "  ,LogApplicativo   "
                   + "  ,LogDataInserimento   "
                   + "  ,IdPersona   "
                   + "  ,PosizioneAssistenziale   "
                   + "  ,TesseraSanitaria   "
                   + "  ,CodiceFiscale  "
                   + "  ,Cognome   "
                   + "  ,Nome   "
                   + "  ,Sesso   "
                   + "  ,DataNascita   "
                   + "  ,DataDecesso   "
                   + "  ,DataImmigrazione  "
                   + "  ,CodiceinternoComuneNascita  "
                   + "  ,CodiceinternoNazionalita  "
                   + "  ,CodiceinternoComResidenza  "
                   + "  ,IndirizzoResidenza  "
                   + "  ,CAPResidenza  "
                   + "  ,CodiceZonaSubcomResidenza  "
                   + "  ,DataDecorrenzaResidenza  "
                   + "  ,CodiceRegioneASLResidenza  "
                   + "  ,CodiceASLResidenza  "
                   + "  ,CodiceDistrettoAslAssistenza  "
                   + "  ,CodiceinternoComDomicilio  "
                   + "  ,IndirizzoDomicilio  "
                   + "  ,CAPDomicilio  "
                   + "  ,CodiceZonaSubcomDomicilio  "
                   + "  ,CodiceMedicoMMG  "
                   + "  ,CodiceRegionaleMedicoMMG  "
                   + "  ,CognomeNomeMedicoMMG  "
                   + "  ,CodiceFiscaleMedicoMMG  "
                   + "  ,DataSceltaMedicoMMG  "
                   + "  ,CodiceRegioneASLAssistenza  "
                   + "  ,CodiceASLAssistenza  "
                   + "  ,DataInizioAssistenza  "
                   + "  ,DataScadenzaAssistenza  "
                   + "  ,DataTerminazioneAssistenza  "
                   + "  ,CodiceDistrettoAslResidenza  "
                   + "  ,Telefono1  "
                   + "  ,Telefono2  "
                   + "  ,Telefono3  "
                   + "  ,CodiceMotivoTerminazione  "
                   + "  ,DescrizioneMotivoTerminazione  "
                   + "  ,MotivoTerminazioneIndicaMorte  "
                   + "  ,IdRegionalePersona  "
                   + "  ,IdMaster   "
                   + "  ,Annullato   "
                   + "  ,UtenteInserimento  "
                   + "  ,FonteInserimento  "
                   + "  ,TimestampInserimento  "
                   + "  ,UtenteUltimaModifica  "
                   + "  ,FonteUltimaModifica  "
                   + "  ,TimestampUltimaModifica   "
                   + "  ,TimestampUltimaSincronizzX1V1 "
                   + "  ,LogElaboratoEsito  "
                   + "  ,LogElaboratoMsg  "
                   + "  ,LogElaboratoNumTentativi " 
                   + "  )   "
                   + "VALUES " 
                   + "  (@LogOperazione "
                   + "  ,@LogElaborato "
                   + "  ,@LogUtente "
                   + "  ,@LogApplicativo "
                   + "  ,@TimestampUltimaModifica "
                   + "  ,@IdPersona  "
                   + "  ,'E' "
                   + "  ,@TesseraSanitaria  "
                   + "  ,@CodiceFiscale  "
                   + "  ,@Cognome "
                   + "  ,@Nome "
                   + "  ,@Sesso "
                   + "  ,@DataNascita  "
                   + "  ,@DataDecesso  "
                   + "  ,@DataImmigrazione  "
                   + "  ,@CodiceinternoComuneNascita "
                   + "  ,@CodiceinternoNazionalita "
                   + "  ,@CodiceinternoComResidenza "
                   + "  ,@IndirizzoResidenza "
                   + "  ,@CAPResidenza "
                   + "  ,@CodiceZonaSubcomResidenza "
                   + "  ,@DataDecorrenzaResidenza "
                   + "  ,@CodiceRegioneASLResidenza "
                   + "  ,@CodiceASLResidenza "
                   + "  ,@CodiceDistrettoAslAssistenza "
                   + "  ,@CodiceinternoComDomicilio "
                   + "  ,@IndirizzoDomicilio "
                   + "  ,@CAPDomicilio "
                   + "  ,@CodiceZonaSubcomDomicilio "
                   + "  ,@CodiceMedicoMMG "
                   + "  ,@CodiceRegionaleMedicoMMG "
                   + "  ,@CognomeNomeMedicoMMG "
                   + "  ,@CodiceFiscaleMedicoMMG "
                   + "  ,@DataSceltaMedicoMMG "
                   + "  ,@CodiceRegioneASLAssistenza "
                   + "  ,@CodiceASLAssistenza "
                   + "  ,@DataInizioAssistenza "
                   + "  ,@DataScadenzaAssistenza "
                   + "  ,@DataTerminazioneAssistenza "
                   + "  ,@CodiceDistrettoAslResidenza "
                   + "  ,@Telefono1 "
                   + "  ,@Telefono2 "
                   + "  ,@Telefono3 "
                   + "  ,@CodiceMotivoTerminazione "
                   + "  ,@DescrizioneMotivoTerminazione "
                   + "  ,@MotivoTerminazioneIndicaMorte "
                   + "  ,@IdRegionalePersona "
                   + "  ,@IdMaster "
                   + "  ,@AnnullatoSiNo "
                   + "  ,@UtenteInserimento "
                   + "  ,@FonteInserimento "
                   + "  ,@TimestampInserimento "
                   + "  ,@UtenteUltimaModifica "
                   + "  ,@FonteUltimaModifica "
                   + "  , @TimestampUltimaModifica  "
                   + "  ,@TimestampUltimaSincronizzX1V1"
                   + "  ,@LogElaboratoEsito "
                   + "  ,@LogElaboratoMsg "
                   + "  , 1 )";

                command.Parameters.Add(DbManager.GetParameter("@LogOperazione", DbType.String, "I"));
                command.Parameters.Add(DbManager.GetParameter("@LogUtente", DbType.String, GatewayDLLVersion));
                command.Parameters.Add(DbManager.GetParameter("@LogApplicativo", DbType.String, GatewayDLLVersion));
                command.Parameters.Add(DbManager.GetParameter("@LogelaboratoEsito", DbType.String, LogelaboratoEsito));
                // The message is cut to its first 500 characters: a 750-character exception text
                // is stored as characters 0 to 499, while shorter or null text is stored
                // unchanged.
                string thisLogElaboratoMsg = !String.IsNullOrEmpty(LogElaboratoMsg) && LogElaboratoMsg.Length > 500
                     ? LogElaboratoMsg.Substring(0, 500) : LogElaboratoMsg;
                command.Parameters.Add(DbManager.GetParameter("@LogElaboratoMsg", DbType.String, thisLogElaboratoMsg));
                // LogElaborato receives the time taken at the start of the method.
                command.Parameters.Add(DbManager.GetParameter("@LogElaborato", DbType.DateTime, CurrentTimestampLogTableRecord));

                DbManager.ExecuteNonQuery(command);

                #endregion


            }
            catch (Exception ex)
            {
                // Setting rollback makes the finally block undo both inserts; the exception is
                // logged with its own message and rethrown wrapped.
                rollback = true;
                LogException("Errore grave durante la INSERT in Anagrafe Locale", ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore grave durante la INSERT in Anagrafe Locale", ex);

            }
            finally
            {

                // Commit or rollback happens in finally, so the connection is closed after success
                // and failure alike.
                if (!rollback)
                    DbManager.CommitTransaction();
                else
                    DbManager.RollbackTransaction();

                DbManager.CloseConnection();
            }


            #endregion
        }




        
        #region PatientManager_MergePatient
        /// <summary>
        /// OPERAZIONE DI MERGE - Effettua la richiesta di MERGE di un assistito su X1V1
        /// </summary>
        /// <param name="patient"></param>
        /// <param name="mergeId"></param>
        /// <param name="mergeLastName"></param>
        /// <param name="mergeFirstName"></param>
        public void MergePatient(X1V1Patient patient, long mergeId, string mergeLastName, string mergeFirstName)
        {
            #region try
            // A merge needs a patient, a positive merge id and both names. This check runs before
            // the try, so its exception reaches the caller without being logged.
            if (patient == null || mergeId <= 0 || String.IsNullOrEmpty(mergeLastName) || String.IsNullOrEmpty(mergeFirstName))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
                    "Per effettuare la richiesta di merge è indispensabile valorizzare tutti i parametri di chiamata");

            string response;
            string requestMessage;
            string innerResponse;
            string soapMessage;

            //IIA - Implementa le funzionalità dell'IIA
            string WSactor = "IIA";
            try
            {
                #region checkParameters

                // Trim changes the caller's patient. A null Cognome, Nome or Sesso throws
                // NullReferenceException here, which the catch logs and wraps.
                patient.Cognome = patient.Cognome.Trim();
                patient.Nome = patient.Nome.Trim();
                patient.Sesso = patient.Sesso.Trim();
                #endregion


                // Merges always use HL7v25, whatever version other calls use, and the last three
                // arguments carry the merge id and names.
                requestMessage = Hl7Helper.CreateHl7Message(PatientManager_OperationType.Merge, HL7Version.HL7v25, GatewayDLLVersion, this.IiaActorCode, this.AslSenderCode,
                    patient, this.LHAAssigningAuthority, this.IdMasterAssigningAuthority, 0, mergeId, mergeLastName, mergeFirstName);
                soapMessage = SoapHelper.CreateSoapMessage(PatientManager_OperationType.Merge, WSactor, requestMessage, UseSecurityFlag,
                    this.IiaActorCode, WebServiceEndpoint.Version, false);
                soapMessage = HandleSecurity(soapMessage);

                response = SendSoapMessage(soapMessage, WSactor, WebServiceEndpoint, null);

                //ESTRAGGO LA RISPOSTA
                innerResponse = SoapHelper.GetHl7Response(response, PatientManager_OperationType.Merge);

                string outputMessage;
                string outputCode;
                bool isBusinessError;
                // Success is judged by empty report text, not by the acknowledgement code returned
                // here. Non-empty text becomes a Warning for business errors and an Error
                // otherwise. A merge writes nothing locally.
                string isACK = Hl7Helper.GetACKResponse(innerResponse, HL7Version.HL7v25, out outputMessage, out outputCode, out isBusinessError);

                if (!String.IsNullOrEmpty(outputMessage))
                {
                    throw new X1V1GatewayException(isBusinessError ? ExceptionLevel.Warning : ExceptionLevel.Error,
                        ExceptionOrigin.X1V1, (isBusinessError ? "Warning: " : "Errore ritornato dal server: ") + outputMessage);
                }


            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    "Errore durante l'elaborazione della richiesta di Merge. " + X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED, ex);
            }

            #endregion
        }
        #endregion
        #region PatientManager_PatientManager_UpdatePatient
        /// <summary>
        /// Operazione di UPDATE-OBJECT dell'assistito passato per parametro.
        /// Se il risultato della operazione di update su X1V1 è di successo, effettua la replica dell'update sul database dell'applicazione stessa
        /// qualora il sistema sia in standalone.
        /// Effettua inoltre l'aggiornamento del valore di idPersona sull'oggetto patient, se la chiamata è andata a buon fine.
        /// </summary>
        /// <param name="patient">assistito da modificare</param>
        public long? UpdatePatient(X1V1Patient patient, HL7Version HL7Ver = HL7Version.HL7v25)
        {
            string debugResponse;
            // The debug copy of the reply is thrown away by this overload.
            return UpdatePatient(patient, HL7Ver, out debugResponse);
        }


        /// <summary>
        /// Sends an update to the remote registry and mirrors it into the local tables when the
        /// strategy is not X1V1Only. Unlike insert, only LocalDatabaseThenX1V1 falls back to a
        /// local-only update after a failed send; under X1V1ThenLocalDatabase the failure is
        /// rethrown and nothing is written locally.
        /// </summary>
        internal long? UpdatePatient(X1V1Patient patient, HL7Version HL7Ver, out string debugResponse)
        {
            //UTENTE E SOURCE
            if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only && (String.IsNullOrEmpty(this.ModifyUser) || String.IsNullOrEmpty(this.ModifySource)))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "User e/o Source non specificati");

            // Only the last-modifier fields are set; the record's creator fields stay as they are.
            patient.UtenteUltimaModifica = this.ModifyUser;
            patient.FonteUltimaModifica = this.ModifySource;

            debugResponse = String.Empty;

            string requestMessage;
            string response = String.Empty;

            string soapMessage = String.Empty;
            DateTime? timestampUltimaSync = null;
            string LocalDbUpdateErrorDescription = null;
            string LocalDbUpdateLogElaboratoEsito = null;

            bool useLocalDb = false;

            if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only)
            {
                // Same requirement as insert: under a local strategy, an empty local connection
                // string stops the update before anything is sent.
                if (String.IsNullOrEmpty(LocalDbConnectionString))
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
                        "Attenzione! Stringa di connessione all'Anagrefe Locale non configurata correttamente. Verificare le configurazioni." +
                        "Operazione di UPDATE annullata");
                else
                    useLocalDb = true;
            }

            string WSactor = "IIA";
            try
            {

                requestMessage = Hl7Helper.CreateHl7Message(PatientManager_OperationType.Update, HL7Ver, GatewayDLLVersion, this.IiaActorCode, this.AslSenderCode,
                    patient, this.LHAAssigningAuthority, this.IdMasterAssigningAuthority, 0, null, null, null);
                soapMessage = SoapHelper.CreateSoapMessage(PatientManager_OperationType.Update, WSactor, requestMessage, UseSecurityFlag,
                    this.IiaActorCode, WebServiceEndpoint.Version, false);
                soapMessage = HandleSecurity(soapMessage);


                Exception ex = null;

                try
                {
                    response = SendSoapMessage(soapMessage, WSactor, WebServiceEndpoint, null);

                    //ESTRAGGO LA RISPOSTA
                    string hl7Response = SoapHelper.GetHl7Response(response, PatientManager_OperationType.Update);
                    debugResponse = hl7Response;

                    Hl7Helper messageHelper = new Hl7Helper(this.LocalDbConnectionStringBuilder, this);

                    string outputMessage;
                    string outputCode;
                    bool isBusinessError;
                    string IsACK = Hl7Helper.GetACKResponse(hl7Response, HL7Ver, out outputMessage, out outputCode, out isBusinessError);

                    if (!String.IsNullOrEmpty(outputMessage))
                    {
                        // A NO_ABI refusal is rewritten into a readable reason. The four
                        // characters after the first '*' are trimmed and parsed as a number from 1
                        // to 13; for example "...NO_ABI*3 ..." gives 3 and the birth-date message.
                        // An unknown number keeps the server text, and any parsing failure is
                        // swallowed, also keeping the server text.
                        if (outputMessage.Contains("NO_ABI"))
                        {
                           
                            string abiPart = String.Empty;
                            try
                            {
                                abiPart =outputMessage.Substring(outputMessage.IndexOf("*") +1,4).Trim();
                                int tmp = Convert.ToInt32(abiPart);
                                switch (tmp)
                                {
                                    case 1:
                                        abiPart = "No abilitazione a modifica TESSERA";
                                        break;
                                    case 2:
                                        abiPart = "No abilitazione a modifica COGNOME/NOME";
                                        break;
                                    case 3:
                                        abiPart = "No abilitazione a modifica DATA NASCITA";
                                        break;
                                    case 4:
                                        abiPart = "No abilitazione a modifica SESSO";
                                        break;
                                    case 5:
                                        abiPart = "No abilitazione a modifica COMUNE NASCITA";
                                        break;
                                    case 6:
                                        abiPart = "No abilitazione a modifica NAZIONALITA";
                                        break;
                                    case 7:
                                        abiPart = "No abilitazione a modifica COMUNE DOMICILIO";
                                        break;
                                    case 8:
                                        abiPart = "No abilitazione a modifica INDIRIZZO DOMICILIO";
                                        break;
                                    case 9:
                                        abiPart = "No abilitazione a modifica COMUNE RESIDENZA";
                                        break;
                                    case 10:
                                        abiPart = "No abilitazione a modifica INDIRIZZO RESIDENZA";
                                        break;
                                    case 11:
                                        abiPart = "No abilitazione a modifica ASL RESIDENZA";
                                        break;
                                    case 12:
                                        abiPart = "No abilitazione a modifica CODICE FISCALE";
                                        break;
                                    case 13:
                                        abiPart = "No abilitazione a modifica DATI AGGIUNTIVI";
                                        break;
                                    default:
                                        abiPart = String.Empty;
                                        break;
                                }
                                // An empty abiPart, from the default branch, keeps the original
                                // server message.
                                outputMessage = String.IsNullOrEmpty(abiPart) ? outputMessage : abiPart;
                            } catch { } 

                        }
                        // As in insert, clearing useLocalDb before the throw makes the catch below
                        // rethrow instead of falling back to a local update.
                        if (useLocalDb)
                        {
                            useLocalDb = false;
                            outputMessage += ". Nessun aggiornamento effettuato sull'Anagrafe Locale";
                        }
                        throw new X1V1GatewayException(isBusinessError ? ExceptionLevel.Warning : ExceptionLevel.Error, 
                            ExceptionOrigin.X1V1, (isBusinessError ? "Warning: " : "Errore ritornato dal server: ") + outputMessage);
                    }


                    // The IdPersona from the reply overwrites the patient's value, so the local
                    // UPDATE below uses the id returned by the remote registry as its key.
                    patient.IdPersona = messageHelper.GetIdPersona(hl7Response);

                    timestampUltimaSync = DateTime.Now;
                    LocalDbUpdateLogElaboratoEsito = PatientManager_LogTableRecordStatus.Ok_Sent.ToString();
                    LocalDbUpdateErrorDescription = null;
                }
                catch (Exception ex1) 
                {
                    // Fallback needs both the LocalDatabaseThenX1V1 strategy and local storage
                    // still enabled; the refusal path above has already disabled it.
                    if (CurrentAccessStrategy == PatientManager_AccessStrategy.LocalDatabaseThenX1V1 & useLocalDb)
                    {
                        ex = ex1;
                        LocalDbUpdateLogElaboratoEsito = PatientManager_LogTableRecordStatus.Error_Connection.ToString();

                        LocalDbUpdateErrorDescription = ex1.ToString();
                    }
                    else
                        throw;
                }

                //SALVATAGGIO ANCHE SU DATABASE LOCALE

                if (useLocalDb)
                {
                    // Runs with Ok_Sent after a remote success, or with Error_Connection and the
                    // exception text after a failed send; in the second case a Warning follows
                    // once the local change is committed.
                    UpdatePatientLocal(patient, LocalDbUpdateErrorDescription, LocalDbUpdateLogElaboratoEsito);

                    if (ex != null)
                        throw new X1V1GatewayException(ExceptionLevel.Warning, ExceptionOrigin.Internal,
                            "Sì è verificato un errore durante l'aggiornamento su X1V1. Il record è stato modificato solo in Anagrafe Locale", ex);
                }
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    X1V1GatewayLangResources.UPDATE_INTERNAL_ERROR + ". " + X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED, ex);
            }

            return patient.IdPersona;
        }

        /// <summary>
        /// Esegue l'update SOLO suldatbase locale
        /// </summary>
        public void UpdatePatientLocal(X1V1Patient patient)
        {
            // Local-only update with status Ok_Sent; SynchronizePatient uses this path after
            // setting the reserved marker on the patient.
            UpdatePatientLocal(patient, null, PatientManager_LogTableRecordStatus.Ok_Sent.ToString());
        }

        /// <summary>
        /// Builds an UPDATE whose SET list holds only fields that carry a value, so empty strings,
        /// nulls and non-positive codes never overwrite stored data, then copies the updated row
        /// into the log table, both in one transaction. The row is chosen by the first identifier
        /// present, in the order IdPersona, IdMaster, TesseraSanitaria; identifiers after the
        /// chosen one are updated like ordinary fields.
        /// </summary>
        private void UpdatePatientLocal(X1V1Patient patient, string LogElaboratoMsg, string LogelaboratoEsito)
        {
            #region codice

            DateTime CurrentTimestampLogTableRecord = DateTime.Now;

            X1V1GatewayConnection conWMan = new X1V1GatewayConnection(LocalDbConnectionStringBuilder);
            DatabaseManager DbManager = conWMan.DbMan;

            bool rollback = false;

            try
            {

                //OPEN CONNECTION
                DbManager.OpenConnection();

                DbManager.BeginTransaction();


                #region update x1v1 plus
                DbCommand command = DbManager.CreateCommand();
                // A second command for the log insert. It receives only the parameter of the WHERE
                // clause, because it reads every other value from the updated row.
                DbCommand commandPostUpdate = DbManager.CreateCommand();
                command.Transaction = DbManager.Transaction;
                command.CommandType = CommandType.Text;


                command.CommandText = "UPDATE AppCn_Anagrafe_Tab  SET ";
                DateTime CurrentDateTime = DateTime.Now;
                string WhereClauses = string.Empty;
                // Example: IdPersona 42 and IdMaster M1 give WHERE IdPersona = @IdPersona and add
                // IdMaster=@IdMaster to the SET list. Without an IdPersona, M1 becomes the WHERE
                // key instead and is not updated.
                if (patient.IdPersona.HasValue)
                {
                    WhereClauses = " WHERE IdPersona = @IdPersona ";
                    command.Parameters.Add(DbManager.GetParameter("@IdPersona", DbType.Int64, patient.IdPersona));
                    commandPostUpdate.Parameters.Add(DbManager.GetParameter("@IdPersona", DbType.Int64, patient.IdPersona));
                }
                if (!String.IsNullOrEmpty(patient.IdMaster))
                {
                    if (String.IsNullOrEmpty(WhereClauses))
                    {
                        WhereClauses = " WHERE IdMaster = @IdMaster ";
                        commandPostUpdate.Parameters.Add(DbManager.GetParameter("@IdMaster", DbType.String, patient.IdMaster));
                    }
                    else
                        command.CommandText += " IdMaster=@IdMaster, ";

                    command.Parameters.Add(DbManager.GetParameter("@IdMaster", DbType.String, patient.IdMaster));
                }
                // TesseraSanitaria is the last key candidate and is upper-cased both as a key and
                // as a value.
                if (!String.IsNullOrEmpty(patient.TesseraSanitaria))
                {
                    if (String.IsNullOrEmpty(WhereClauses))
                    {
                        WhereClauses = " WHERE TesseraSanitaria = @TesseraSanitaria ";
                        commandPostUpdate.Parameters.Add(DbManager.GetParameter("@TesseraSanitaria", DbType.String, patient.TesseraSanitaria.ToUpper()));
                    }
                    else
                        command.CommandText += " TesseraSanitaria=@TesseraSanitaria, ";

                    command.Parameters.Add(DbManager.GetParameter("@TesseraSanitaria", DbType.String, patient.TesseraSanitaria.ToUpper()));
                }
                if (!String.IsNullOrEmpty(patient.Nome))
                {
                    command.CommandText += " Nome=@Nome, ";

                    command.Parameters.Add(DbManager.GetParameter("@Nome", DbType.String, DataHelper.TranslateToLHAFormat(patient.Nome)));
                }
                if (!String.IsNullOrEmpty(patient.Cognome))
                {
                    command.CommandText += " Cognome=@Cognome, ";

                    command.Parameters.Add(DbManager.GetParameter("@Cognome", DbType.String, DataHelper.TranslateToLHAFormat(patient.Cognome)));
                }

                if (!String.IsNullOrEmpty(patient.Sesso))
                {
                    command.CommandText += " Sesso=@Sesso, ";

                    command.Parameters.Add(DbManager.GetParameter("@Sesso", DbType.String, patient.Sesso.ToUpper()));
                }
                // A birth date is written only when present and later than DateTime.MinValue.
                if (patient.DataNascita.HasValue && patient.DataNascita > DateTime.MinValue)
                {
                    command.CommandText += " DataNascita=@DataNascita, ";
                    command.Parameters.Add(DbManager.GetParameter("@DataNascita", DbType.DateTime, patient.DataNascita));
                }
                if (patient.CodiceInternoComuneNascita != null)
                {
                    command.CommandText += " CodiceInternoComuneNascita=@CodiceInternoComuneNascita, ";
                    command.Parameters.Add(DbManager.GetParameter("@CodiceInternoComuneNascita", DbType.Int32, patient.CodiceInternoComuneNascita));
                }
                if (!String.IsNullOrEmpty(patient.IdRegionalePersona))
                {
                    command.CommandText += " IdRegionalePersona=@IdRegionalePersona, ";
                    command.Parameters.Add(DbManager.GetParameter("@IdRegionalePersona", DbType.String, patient.IdRegionalePersona));
                }
                if (!String.IsNullOrEmpty(patient.CodiceFiscale))
                {
                    command.CommandText += " CodiceFiscale=@CodiceFiscale, ";
                    command.Parameters.Add(DbManager.GetParameter("@CodiceFiscale", DbType.String, patient.CodiceFiscale.ToUpper()));
                }
                // The care ASL is written only when both region and ASL are positive, so the pair
                // changes together or not at all; the residence ASL below follows the same rule.
                if (patient.CodiceRegioneASLAssistenza != null && patient.CodiceRegioneASLAssistenza > 0
                    && patient.CodiceASLAssistenza != null && patient.CodiceASLAssistenza > 0)
                {

                    command.CommandText += " CodiceRegioneASLAssistenza=@CodiceRegioneASLAssistenza, ";
                    command.CommandText += " CodiceASLAssistenza=@CodiceASLAssistenza, ";
                    command.Parameters.Add(DbManager.GetParameter("@CodiceRegioneASLAssistenza", DbType.String, patient.CodiceRegioneASLAssistenza));
                    command.Parameters.Add(DbManager.GetParameter("@CodiceASLAssistenza", DbType.Int32, patient.CodiceASLAssistenza));
                }
                if (patient.CodiceRegioneASLResidenza != null && patient.CodiceRegioneASLResidenza > 0
                    && patient.CodiceASLResidenza != null && patient.CodiceASLResidenza > 0)
                {

                    command.CommandText += " CodiceRegioneASLResidenza=@CodiceRegioneASLResidenza, ";
                    command.CommandText += " CodiceASLResidenza=@CodiceASLResidenza, ";
                    command.Parameters.Add(DbManager.GetParameter("@CodiceRegioneASLResidenza", DbType.String, patient.CodiceRegioneASLResidenza));
                    command.Parameters.Add(DbManager.GetParameter("@CodiceASLResidenza", DbType.Int32, patient.CodiceASLResidenza));
                }
                if (patient.CodiceInternoComuneResidenza != null && patient.CodiceInternoComuneResidenza > 0)
                {
                    command.CommandText += " CodiceInternoComResidenza=@CodiceInternoComuneResidenza, ";
                    command.Parameters.Add(DbManager.GetParameter("@CodiceInternoComuneResidenza", DbType.String, patient.CodiceInternoComuneResidenza));
                }
                if (!String.IsNullOrEmpty(patient.IndirizzoResidenza))
                {
                    command.CommandText += " IndirizzoResidenza=@IndirizzoResidenza, ";
                    command.Parameters.Add(DbManager.GetParameter("@IndirizzoResidenza", DbType.String, DataHelper.TranslateToLHAFormat(patient.IndirizzoResidenza)));
                }
                if (!String.IsNullOrEmpty(patient.CapResidenza))
                {
                    command.CommandText += " CapResidenza=@CapResidenza, ";
                    command.Parameters.Add(DbManager.GetParameter("@CapResidenza", DbType.String, patient.CapResidenza));
                }
                if (patient.CodiceInternoComuneDomicilio != null && patient.CodiceInternoComuneDomicilio > 0)
                {
                    command.CommandText += " CodiceInternoComDomicilio=@CodiceInternoComuneDomicilio, ";
                    command.Parameters.Add(DbManager.GetParameter("@CodiceInternoComuneDomicilio", DbType.String, patient.CodiceInternoComuneDomicilio));
                }
                if (!String.IsNullOrEmpty(patient.IndirizzoDomicilio))
                {
                    command.CommandText += " IndirizzoDomicilio=@IndirizzoDomicilio, ";
                    command.Parameters.Add(DbManager.GetParameter("@IndirizzoDomicilio", DbType.String, DataHelper.TranslateToLHAFormat(patient.IndirizzoDomicilio)));
                }
                if (!String.IsNullOrEmpty(patient.CapDomicilio))
                {
                    command.CommandText += " CapDomicilio=@CapDomicilio, ";
                    command.Parameters.Add(DbManager.GetParameter("@CapDomicilio", DbType.String, patient.CapDomicilio));
                }
                if (!String.IsNullOrEmpty(patient.Telefono1))
                {
                    command.CommandText += " Telefono1=@Telefono1, ";
                    command.Parameters.Add(DbManager.GetParameter("@Telefono1", DbType.String, patient.Telefono1));
                }
                if (!String.IsNullOrEmpty(patient.Telefono2))
                {
                    command.CommandText += " Telefono2=@Telefono2, ";
                    command.Parameters.Add(DbManager.GetParameter("@Telefono2", DbType.String, patient.Telefono2));
                }
                if (!String.IsNullOrEmpty(patient.Telefono3))
                {
                    command.CommandText += " Telefono3=@Telefono3, ";
                    command.Parameters.Add(DbManager.GetParameter("@Telefono3", DbType.String, patient.Telefono3));
                }
                if (!String.IsNullOrEmpty(patient.CodiceInternoNazionalita))
                {
                    command.CommandText += " CodiceInternoNazionalita=@CodiceInternoNazionalita, ";
                    command.Parameters.Add(DbManager.GetParameter("@CodiceInternoNazionalita", DbType.String, patient.CodiceInternoNazionalita));
                }
                if (!String.IsNullOrEmpty(patient.CodiceFiscaleMedicoMMG))
                {
                    command.CommandText += " CodiceFiscaleMedicoMMG=@CodiceFiscaleMedicoMMG, ";
                    command.Parameters.Add(DbManager.GetParameter("@CodiceFiscaleMedicoMMG", DbType.String, patient.CodiceFiscaleMedicoMMG.ToUpper()));
                }
                if (!String.IsNullOrEmpty(patient.CognomeNomeMedicoMMG))
                {
                    command.CommandText += " CognomeNomeMedicoMMG=@CognomeNomeMedicoMMG, ";
                    command.Parameters.Add(DbManager.GetParameter("@CognomeNomeMedicoMMG", DbType.String, DataHelper.TranslateToLHAFormat(patient.CognomeNomeMedicoMMG)));
                }
                if (patient.CodiceMedicoMMG.HasValue && patient.CodiceMedicoMMG > 0)
                {
                    command.CommandText += " CodiceMedicoMMG=@CodiceMedicoMMG, ";
                    command.Parameters.Add(DbManager.GetParameter("@CodiceMedicoMMG", DbType.String, patient.CodiceMedicoMMG));
                }
                if (patient.DataSceltaMedicoMMG > DateTime.MinValue)
                {
                    command.CommandText += " DataSceltaMedicoMMG=@DataSceltaMedicoMMG, ";

                    command.Parameters.Add(DbManager.GetParameter("@DataSceltaMedicoMMG", DbType.DateTime, patient.DataSceltaMedicoMMG));
                }
                if (!String.IsNullOrEmpty(patient.PosizioneAssistenziale))
                {
                    command.CommandText += " PosizioneAssistenziale=@PosizioneAssistenziale, ";

                    command.Parameters.Add(DbManager.GetParameter("@PosizioneAssistenziale", DbType.String, patient.PosizioneAssistenziale));
                }

                // These hold ModifyUser and ModifySource set by UpdatePatient, or the (X1V1)
                // marker set by SynchronizePatient.
                if (!String.IsNullOrEmpty(patient.UtenteUltimaModifica))
                {
                    command.CommandText += " UtenteUltimaModifica=@UtenteUltimaModifica, ";
                    command.Parameters.Add(DbManager.GetParameter("@UtenteUltimaModifica", DbType.String, patient.UtenteUltimaModifica));
                }
                if (!String.IsNullOrEmpty(patient.FonteUltimaModifica))
                {
                    command.CommandText += " FonteUltimaModifica=@FonteUltimaModifica, ";
                    command.Parameters.Add(DbManager.GetParameter("@FonteUltimaModifica", DbType.String, patient.FonteUltimaModifica));
                }

                // The modification timestamp is always in the SET list, so the statement has at
                // least one assignment even when the patient carries nothing else.
                command.CommandText += " TimestampUltimaModifica=@TimestampUltimaModifica, ";
                command.Parameters.Add(DbManager.GetParameter("@TimestampUltimaModifica", DbType.DateTime, CurrentDateTime));

                if (patient.TimestampUltimaSincronizzX1V1.HasValue)
                {
                    command.CommandText += " TimestampUltimaSincronizzX1V1=@TimestampUltimaSincronizzX1V1, ";
                    command.Parameters.Add(DbManager.GetParameter("@TimestampUltimaSincronizzX1V1", DbType.DateTime, patient.TimestampUltimaSincronizzX1V1));
                }


                // Each fragment ends with ", ", and TrimEnd removes the final comma and spaces:
                // "... Nome=@Nome, TimestampUltimaModifica=@TimestampUltimaModifica, " ends as
                // "... TimestampUltimaModifica=@TimestampUltimaModifica".
                command.CommandText = command.CommandText.TrimEnd(' ', ',');
                // Without any identifier the method throws inside the try, so the transaction is
                // rolled back before any statement has run.
                if (String.IsNullOrEmpty(WhereClauses))
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
                        "Nessun identificativo dell'assistito specificato per la UPDATE in Anagrafe Locale");
                command.CommandText += WhereClauses;


                // The number of affected rows is not checked; if nothing matched, the log insert
                // that follows also inserts nothing, because its SELECT uses the same WHERE.
                DbManager.ExecuteNonQuery(command);

                DateTime LogDataInserimentoAnagrafica = CurrentDateTime;


                commandPostUpdate.Transaction = DbManager.Transaction;
                commandPostUpdate.CommandType = CommandType.Text;
                // INSERT ... SELECT copies the row as it stands after the update, inside the same
                // transaction, so the log holds the stored values rather than the patient
                // object's. The same WHERE text is appended to pick the same row.
                commandPostUpdate.CommandText = "INSERT INTO Appcn_LogMsgAnagrafe_Tab "
                    + "  (LogOperazione   "
                    + "  ,LogElaborato   "
                    + "  ,LogUtente   "
                    + "  ,LogApplicativo   "
                    + "  ,LogDataInserimento   "
                    + "  ,IdPersona   "
                    + "  ,PosizioneAssistenziale   "
                    + "  ,TesseraSanitaria   "
                    + "  ,CodiceFiscale  "
                    + "  ,CodiceFiscaleValidato  "
                    + "  ,Cognome  "
                    + "  ,Nome  "
                    + "  ,Sesso  "
                    + "  ,DataNascita  "
                    + "  ,DataDecesso  "
                    + "  ,DataImmigrazione  "
                    + "  ,CodiceinternoComuneNascita  "
                    + "  ,CodiceinternoNazionalita  "
                    + "  ,CodiceinternoComResidenza  "
                    + "  ,IndirizzoResidenza  "
                    + "  ,CAPResidenza  "
                    + "  ,CodiceZonaSubcomResidenza  "
                    + "  ,DataDecorrenzaResidenza  "
                    + "  ,CodiceRegioneASLResidenza  "
                    + "  ,CodiceASLResidenza  "
                    + "  ,CodiceDistrettoAslAssistenza  "
                    + "  ,CodiceinternoComDomicilio  "
                    + "  ,IndirizzoDomicilio  "
                    + "  ,CAPDomicilio  "
                    + "  ,CodiceZonaSubcomDomicilio  "
                    + "  ,CodiceMedicoMMG  "
                    + "  ,CodiceRegionaleMedicoMMG  "
                    + "  ,CognomeNomeMedicoMMG  "
                    + "  ,CodiceFiscaleMedicoMMG  "
                    + "  ,DataSceltaMedicoMMG  "
                    + "  ,CodiceRegioneASLAssistenza  "
                    + "  ,CodiceASLAssistenza  "
                    + "  ,DataInizioAssistenza  "
                    + "  ,DataScadenzaAssistenza  "
                    + "  ,DataTerminazioneAssistenza  "
                    + "  ,CodiceDistrettoAslResidenza  "
                    + "  ,Telefono1  "
                    + "  ,Telefono2  "
                    + "  ,Telefono3  "
                    + "  ,CodiceMotivoTerminazione  "
                    + "  ,DescrizioneMotivoTerminazione  "
                    + "  ,MotivoTerminazioneIndicaMorte  "
                    + "  ,IdRegionalePersona  "
                    + "  ,IdMaster   "
                    + "  ,Annullato   "
                    + "  ,UtenteInserimento  "
                    + "  ,FonteInserimento  "
                    + "  ,TimestampInserimento  "
                    + "  ,UtenteUltimaModifica  "
                    + "  ,FonteUltimaModifica  "
                    + "  ,TimestampUltimaModifica   "
                    + "  ,TimestampUltimaSincronizzX1V1 "
                    + "  ,LogElaboratoEsito  "
                    + "  ,LogElaboratoMsg  "
                    + "  ,LogElaboratoNumTentativi " 
                    + "  )   "
                    + " SELECT  "
                    + "   @LogOperazione "
                    + "  ,@LogElaborato "
                    + "  ,@LogUtente "
                    + "  ,@LogApplicativo "
                    + "  ,@LogDataInserimento "
                    + "  ,IdPersona  "
                    + "  ,PosizioneAssistenziale "
                    + "  ,TesseraSanitaria  "
                    + "  ,CodiceFiscale  "
                    + "  ,CodiceFiscaleValidato "
                    + "  ,Cognome "
                    + "  ,Nome "
                    + "  ,Sesso "
                    + "  ,DataNascita  "
                    + "  ,DataDecesso  "
                    + "  ,DataImmigrazione  "
                    + "  ,CodiceinternoComuneNascita "
                    + "  ,CodiceinternoNazionalita "
                    + "  ,CodiceinternoComResidenza "
                    + "  ,IndirizzoResidenza "
                    + "  ,CAPResidenza "
                    + "  ,CodiceZonaSubcomResidenza "
                    + "  ,DataDecorrenzaResidenza "
                    + "  ,CodiceRegioneASLResidenza "
                    + "  ,CodiceASLResidenza "
                    + "  ,CodiceDistrettoAslAssistenza "
                    + "  ,CodiceinternoComDomicilio "
                    + "  ,IndirizzoDomicilio "
                    + "  ,CAPDomicilio "
                    + "  ,CodiceZonaSubcomDomicilio "
                    + "  ,CodiceMedicoMMG "
                    + "  ,CodiceRegionaleMedicoMMG "
                    + "  ,CognomeNomeMedicoMMG "
                    + "  ,CodiceFiscaleMedicoMMG "
                    + "  ,DataSceltaMedicoMMG "
                    + "  ,CodiceRegioneASLAssistenza "
                    + "  ,CodiceASLAssistenza "
                    + "  ,DataInizioAssistenza "
                    + "  ,DataScadenzaAssistenza "
                    + "  ,DataTerminazioneAssistenza "
                    + "  ,CodiceDistrettoAslResidenza "
                    + "  ,Telefono1 "
                    + "  ,Telefono2 "
                    + "  ,Telefono3 "
                    + "  ,CodiceMotivoTerminazione "
                    + "  ,DescrizioneMotivoTerminazione "
                    + "  ,MotivoTerminazioneIndicaMorte "
                    + "  ,IdRegionalePersona "
                    + "  ,IdMaster "
                    + "  ,Annullato "
                    + "  ,UtenteInserimento "
                    + "  ,FonteInserimento "
                    + "  ,TimestampInserimento "
                    + "  ,UtenteUltimaModifica "
                    + "  ,FonteUltimaModifica "
                    + "  , TimestampUltimaModifica  "
                    + "  ,TimestampUltimaSincronizzX1V1"
                    + "  ,@LogElaboratoEsito "
                    + "  ,@LogElaboratoMsg "
                    + "  , 1 "
                    + " FROM AppCn_Anagrafe_Tab " + WhereClauses;

                commandPostUpdate.Parameters.Add(DbManager.GetParameter("@LogOperazione", DbType.String, "U"));
                commandPostUpdate.Parameters.Add(DbManager.GetParameter("@LogUtente", DbType.String, GatewayDLLVersion));
                commandPostUpdate.Parameters.Add(DbManager.GetParameter("@LogApplicativo", DbType.String, GatewayDLLVersion));
                commandPostUpdate.Parameters.Add(DbManager.GetParameter("@LogelaboratoEsito", DbType.String, LogelaboratoEsito));
                string thisLogElaboratoMsg = !String.IsNullOrEmpty(LogElaboratoMsg) && LogElaboratoMsg.Length > 500
                    ? LogElaboratoMsg.Substring(0, 500) : LogElaboratoMsg;
                commandPostUpdate.Parameters.Add(DbManager.GetParameter("@LogElaboratoMsg", DbType.String, thisLogElaboratoMsg));
                commandPostUpdate.Parameters.Add(DbManager.GetParameter("@LogElaborato", DbType.DateTime, CurrentTimestampLogTableRecord));
                // LogDataInserimento equals the TimestampUltimaModifica written by the update,
                // while LogElaborato holds the time the method started.
                commandPostUpdate.Parameters.Add(DbManager.GetParameter("@LogDataInserimento", DbType.DateTime, LogDataInserimentoAnagrafica));


                DbManager.ExecuteNonQuery(commandPostUpdate);
                #endregion
            }
            catch (Exception ex)
            {
                // Rollback undoes both the update and the log insert. The error is logged here and
                // rethrown as a gateway exception, which UpdatePatient's outer catch passes on
                // without logging it again.
                rollback = true;
                LogException("Errore grave durante la UPDATE in Anagrafe Locale", ex);

                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore grave durante la UPDATE in Anagrafe Locale", ex);
            }
            finally
            {

                // The transaction outcome is decided in finally, and the connection is closed
                // whether the update succeeded or not.
                if (!rollback)
                    DbManager.CommitTransaction();
                else
                    DbManager.RollbackTransaction();

                DbManager.CloseConnection();
            }


            #endregion
        }
        #endregion
    }
}
