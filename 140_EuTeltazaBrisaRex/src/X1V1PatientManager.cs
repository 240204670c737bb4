/*
 * Searches, inserts, updates and synchronizes patient records against a remote service reached
 * over SOAP with HL7 payloads, and keeps a copy in a local database through the StoricoPersona and
 * Log tables. The access strategy set on the instance decides the route: remote first with a local
 * fallback, remote only, or local first with a remote search when nothing is found locally.
 * Searches can then fill descriptive sub-objects of the found patients from dictionary tables,
 * read through a second connection string that falls back to the local one. Inserts and updates go
 * to the remote side first; when a local database is in use, they write the local row and a Log
 * row in one transaction, and some remote failures still lead to a local write reported as a
 * warning. ModifyUser and ModifySource must be set before any local write, and the value in
 * PatientManager_X1V1UserAndSource is kept for changes written by synchronization.
 */
using Eu.Teltaza.X1V1Gateway.DAL;
using Eu.Teltaza.BrisaRex.Resources;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Gestore dati relativi ai pazienti.
    /// </summary>    
    public class X1V1PatientManager : BrisaRexClientBase
    {
        #region Fields

        /// <summary>
        /// Default cap on returned patients. It is the default of the filter overload and the
        /// starting value before a command string is parsed, and it reaches X1V1Search and the
        /// local search as their top argument.
        /// </summary>
        internal const int FindPatientsMaxResults = 50;

        /// <summary>
        /// Reserved user and source name, set to "X1V1" by the constructor. The ModifyUser and
        /// ModifySource setters refuse it, and InternalSynchronize writes it as last modifier when
        /// it refreshes an existing local row, so rows touched by synchronization carry it in place
        /// of a user name.
        /// </summary>
        internal string PatientManager_X1V1UserAndSource;

        /// <summary>
        /// Parsed local database connection. Null means no local database is configured, and
        /// several paths check for that before they touch StoricoPersona or fall back to a local
        /// search.
        /// </summary>
        private DbConnectionStringBuilder m_LocalDbConnectionStringBuilder;
        /// <summary>
        /// User and source start empty. Every path that writes locally refuses to run while either
        /// one is empty.
        /// </summary>
        private string m_modifyUser;
        private string m_modifySource;
        /// <summary>
        /// Read by the public search, insert, update, synchronization and identifier methods. The
        /// internal search overloads take a strategy argument instead, which lets synchronization
        /// and identifier lookups force X1V1Only whatever this value is.
        /// </summary>
        private PatientManager_AccessStrategy m_currentAccessStrategy;
        /// <summary>
        /// Raw text, parsed again on each read of DictionariesConnectionStringBuilder; null makes
        /// that property fall back to the local builder.
        /// </summary>
        private string m_DictionariesConnectionString;
        /// <summary>
        /// Passed, with AslSenderCode, to the HL7 and SOAP builders on every remote call; nothing
        /// here checks that either one is set.
        /// </summary>
        private string m_IiaActorCode;
        private string m_AslSenderCode;

        #endregion

        #region Constructor

        /// <summary>
        /// Sets only the reserved name and empty user and source. Both connection strings and both
        /// codes stay null, so local writes fail their user and source check until ModifyUser and
        /// ModifySource are assigned.
        /// </summary>
        public X1V1PatientManager()
        {
            PatientManager_X1V1UserAndSource = "X1V1";
            m_modifyUser = string.Empty;
            m_modifySource = string.Empty;
        }

        #endregion

        #region Internal

        /// <summary>
        /// Oggetto semplificato per la gestione degli accessi a DB
        /// In caso di valori illegali, verrà settato a null e verrà lanciata una BrisaRexException
        /// </summary>
        internal DbConnectionStringBuilder LocalDbConnectionStringBuilder
        {
            get
            {
                return m_LocalDbConnectionStringBuilder;
            }
            set
            {
                m_LocalDbConnectionStringBuilder = value;
            }
        }

        /// <summary>
        /// Oggetto semplificato per la gestione dell'accesso ad anagrafica regioni, comuni, etc.
        /// In caso di valori illegali, verrà settato a null e verrà lanciata una BrisaRexException.
        /// In caso di valore nullo, usa LocalDbConnectionStringBuilder.
        /// </summary>
        internal DbConnectionStringBuilder DictionariesConnectionStringBuilder
        {
            // Returns a different object depending on configuration. If
            // DictionariesConnectionString is null and a local builder exists, the local builder
            // itself is returned. If both are null, it throws. Otherwise a new builder is parsed
            // on every read, and a malformed string throws with the parse error as inner
            // exception. Because evaluating the property can throw, even a plain null test on it
            // can end a search.
            get
            {
                if (DictionariesConnectionString == null)
                {
                    if (LocalDbConnectionStringBuilder != null)
                    {
                        //return utilizzo della stringa di connessione allo storico persona
                        return LocalDbConnectionStringBuilder;
                    }
                    else
                    {
                        throw new BrisaRexException("Nessuna stringa di connessione definita!");
                    }
                }
                else
                {
                    // New instance on each read, so changes a caller makes to the returned builder
                    // are not kept.
                    DbConnectionStringBuilder oReturn = new DbConnectionStringBuilder();
                    try
                    {
                        oReturn.ConnectionString = DictionariesConnectionString;
                        return oReturn;
                    }
                    catch (Exception ex)
                    {
                        throw new BrisaRexException("Stringa di connessione non valida!", ex);                        
                    }
                }
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Imposta o recupera la strategia di accesso ai pazienti per questa istanza del gestore
        /// </summary>
        public Eu.Teltaza.BrisaRex.PatientManager_AccessStrategy CurrentAccessStrategy
        {
            get
            {
                return m_currentAccessStrategy;
            }
            set
            {
                m_currentAccessStrategy = value;
            }
        }

        /// <summary>
        /// Imposta o recupera la stringa di connessione al database locale
        /// </summary>
        public string LocalDbConnectionString
        {
            get
            {
                // Returns the text as rebuilt by the builder from its parsed keys, so it need not
                // match the assigned text character for character.
                return LocalDbConnectionStringBuilder == null ? null : LocalDbConnectionStringBuilder.ConnectionString;
            }
            set
            {
                // Null or empty values are ignored, so assigning them does not clear a local
                // connection that is already configured.
                if (!string.IsNullOrEmpty(value))
                {
                    LocalDbConnectionStringBuilder = new DbConnectionStringBuilder();
                    // The builder is created before parsing, so a parse failure must discard it.
                    // After a failed assignment the property is null, and local access counts as
                    // unconfigured until a valid string is set.
                    try
                    {
                        LocalDbConnectionStringBuilder.ConnectionString = value;
                    }
                    catch (Exception ex)
                    {
                        LocalDbConnectionStringBuilder = null;
                        throw new BrisaRexException("Stringa di connessione non valida!", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Imposta o recupera la stringa di connessione al database dell'anagrafica regioni, comuni, etc.
        /// </summary>
        public string DictionariesConnectionString
        {
            get
            {
                return m_DictionariesConnectionString;
            }
            set
            {
                m_DictionariesConnectionString = value;
            }
        }

        /// <summary>
        /// Imposta o recupera il codice dell'attore per le operazioni sui pazienti
        /// </summary>
        public string IiaActorCode
        {
            get
            {
                return m_IiaActorCode;
            }
            set
            {
                m_IiaActorCode = value;
            }
        }

        /// <summary>
        /// Imposta o recupera il codice del sistema sorgente per le operazioni sui pazienti
        /// </summary>
        public string AslSenderCode
        {
            get { return m_AslSenderCode; }
            set { m_AslSenderCode = value; }
        }

        /// <summary>
        /// Imposta o recupera il codice dell'utente che effettua le operazioni sui pazienti
        /// </summary>
        public string ModifyUser
        {
            get 
            { 
                return m_modifyUser; 
            }
            set
            {
                // String == is ordinal and case-sensitive, so only the exact reserved text is
                // refused; "x1v1" in lower case passes.
                if (value == PatientManager_X1V1UserAndSource)
                {
                    throw new BrisaRexException(PatientManager_X1V1UserAndSource + " non utilizzabile come utente!");
                }
                m_modifyUser = value; 
            }
        }

        /// <summary>
        /// Imposta o recupera la fonte dell'utente che effettua le operazioni sui pazienti
        /// </summary>
        public string ModifySource
        {
            get 
            { 
                return m_modifySource; 
            }
            set 
            { 
                // Same ordinal check as ModifyUser: the reserved value is refused as a source.
                if (value == PatientManager_X1V1UserAndSource)
                {
                    throw new BrisaRexException(PatientManager_X1V1UserAndSource + " non utilizzabile come sorgente!");
                }
                m_modifySource = value; 
            }
        }

        #endregion

        #region Public Methods

        #region FindPatients - METODI OBSOLETI
        /// <summary>
        /// [OBSOLETO - Metodo deprecato ma conservato per compatibilità.]
        /// Effettua una richiesta type 'Select' verso il servizio remoto assumendo che 'command' 
        /// contenga una serie di comandi in forma di query string all'interno del campo 'Description' dell'oggetto
        /// </summary>
        /// <param name="command">Comandi supportati:
        /// MAX : restituisce al massimo N valori
        /// ID_PERSONA:VALORE
        /// ID_REGIONALE_PERSONA:VALORE
        /// ID_MASTER:VALORE 
        /// COGNOME:VALORE 
        /// NOME:VALORE 
        /// DATA_NASCITA:VALORE  
        /// SESSO:VALORE
        /// CODICE_FISCALE:VALORE
        /// TESSERA_SANITARIA:VALORE
        /// Tali comandi, nella query string, sono tra loro riferiti in 'OR' il che implica che l'ordine non è importante.
        /// </param>
        /// <returns>Restituisce una lista di pazienti inizializzati con i dati memorizzati via BrisaRex
        /// </returns>
        /// <remarks>
        /// Usare Hl7PatientListDataSource.GetNextItems() per ricercare il 
        /// prossimo set di dati in caso di paginazione
        /// </remarks>
        [Obsolete("Usare X1V1PatientManager.FindPatients(X1V1PatientQueryFilter filter, ...)", false)]
        public X1V1PatientList FindPatients(string command)        
        {
            // Delegates with no additional information requested.
            return FindPatients(command, PatientManager_AdditionalInfo.None);
        }

        /// <summary>
        /// [OBSOLETO - Metodo deprecato ma conservato per compatibilità.]
        /// Effettua una richiesta type 'Select' verso il servizio remoto assumendo che 'command' 
        /// contenga una serie di comandi in forma di query string all'interno del campo 'Description' dell'oggetto.
        /// </summary>
        /// <param name="command">Query string; Comandi supportati:
        /// MAX : restituisce al massimo N valori
        /// ID_PERSONA:VALORE
        /// ID_REGIONALE_PERSONA:VALORE
        /// ID_MASTER:VALORE 
        /// COGNOME:VALORE 
        /// NOME:VALORE 
        /// DATA_NASCITA:VALORE  
        /// SESSO:VALORE
        /// CODICE_FISCALE:VALORE
        /// TESSERA_SANITARIA:VALORE
        /// Tali comandi, nella query string, sono tra loro riferiti in 'OR' il che implica che l'ordine non è importante.
        /// </param>
        /// <param name="AdditionalInfoMask">Maschera per il recupero di informazioni aggiuntive (vedere X1V1PatientManager_AdditionalInfo)</param>
        /// <returns>Restituisce una lista di pazienti inizializzati con i dati memorizzati via BrisaRex
        /// </returns>
        /// <remarks>
        /// Usare Hl7PatientListDataSource.GetNextItems() per ricercare il 
        /// prossimo set di dati in caso di paginazione
        /// </remarks>
        [Obsolete("Usare X1V1PatientManager.FindPatients(X1V1PatientQueryFilter filter, ...)", false)]
        public X1V1PatientList FindPatients(string command, Eu.Teltaza.BrisaRex.PatientManager_AdditionalInfo AdditionalInfoMask)
        {
            try
            {
                // Goes through the string-command overload with useFullIIAVersion false and the
                // instance strategy. Any failure is logged here and then rethrown to the caller.
                return FindPatients(command, false, CurrentAccessStrategy, AdditionalInfoMask);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Restituisce una lista di pazienti secondo il filtro richiesto
        /// </summary>
        /// <param name="filter">Filtro di ricerca</param>
        /// <param name="AdditionalInfoMask">Maschera per il recupero di informazioni aggiuntive (vedere X1V1PatientManager_AdditionalInfo)</param>
        /// <param name="maxResults">Numero massimo di pazienti da restituire; valido solo se filter.IdPersona non è specificato</param>
        /// <returns>Restituisce una lista di pazienti secondo il filtro richiesto</returns>
        /// <remarks>
        /// Usare Hl7PatientListDataSource.GetNextItems() per ricercare il 
        /// prossimo set di dati in caso di paginazione
        /// </remarks>
        public X1V1PatientList FindPatients(X1V1PatientQueryFilter filter, PatientManager_AdditionalInfo AdditionalInfoMask = PatientManager_AdditionalInfo.None, int maxResults = FindPatientsMaxResults)
        {
            // Converts the filter into a pattern patient and uses maxResults as the cap. No
            // command string is parsed, and exceptions pass up without being logged here, unlike
            // the obsolete overloads.
            return FindPatients(filter.ConvertToX1V1Patient(), maxResults, false, CurrentAccessStrategy, AdditionalInfoMask);
        }

        internal X1V1PatientList FindPatients(string command, bool useFullIIAVersion, PatientManager_AccessStrategy accessStrategy, PatientManager_AdditionalInfo AdditionalInfoMask)
        {
            try
            {
                // Both start values are overwritten, since both are out arguments of
                // CommandHelper.Parse.
                X1V1Patient X1V1PatienPattern = null;
                int numeroRisultatiMax = FindPatientsMaxResults;

                // CommandHelper.Parse turns the query string into a pattern patient and a result
                // cap, which go on to the pattern-based overload unchanged.
                CommandHelper.Parse(command, out X1V1PatienPattern, out numeroRisultatiMax);

                return FindPatients(X1V1PatienPattern, numeroRisultatiMax, useFullIIAVersion, accessStrategy, AdditionalInfoMask);
            }
            catch (BrisaRexException gex)
            {
                // BrisaRexExceptions pass through unchanged so their level, origin and any
                // attached list survive. Any other exception becomes an Error with Internal
                // origin.
                throw gex;
            }
            catch (Exception ex)
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED, ex);
            }
        }

        /// <summary>
        /// Core search. It translates the names in the pattern, picks the data source from
        /// accessStrategy, and then, if AdditionalInfoMask has any bit set, fills descriptive
        /// sub-objects of each found patient from the dictionary tables. The list is returned
        /// directly, except for the Default-strategy fallback, where it reaches the caller inside a
        /// Warning exception.
        /// </summary>
        internal X1V1PatientList FindPatients(X1V1Patient patient, int top, bool useFullIIAVersion, PatientManager_AccessStrategy accessStrategy, PatientManager_AdditionalInfo AdditionalInfoMask)
        {
            try
            {
                // The pattern object passed in is changed in place. Cognome and Nome are replaced
                // by their TranslateToLHAFormat form, the same translation the local insert and
                // update handlers apply to the names they store.
                patient.Cognome = DataHelper.TranslateToLHAFormat(patient.Cognome);
                patient.Nome = DataHelper.TranslateToLHAFormat(patient.Nome);
                // Searches use the Select operation type for both the remote and the local
                // helpers.
                PatientManager_OperationType opType = PatientManager_OperationType.Select;

                X1V1PatientList oReturn = null;
                // Set only under the Default strategy, when the remote search fails with an
                // exception that qualifies for fallback.
                bool TentaSuiLocali = false;

                //Accesso X1V1 diretto
                if ((accessStrategy == PatientManager_AccessStrategy.X1V1Only) || (accessStrategy == PatientManager_AccessStrategy.Default))
                {
                    // Keeps the remote exception so the local fallback can report it as the inner
                    // exception.
                    System.Exception xex = null;

                    #region Lettura da X1V1
                    try
                    {
                        // X1V1Search also throws for answered searches: no match gives a Warning
                        // and too many matches an Error, both with X1V1 origin. Under Default, a
                        // remote no-match therefore leads to a local search as well.
                        oReturn = X1V1Search(opType, patient, top, useFullIIAVersion);
                    }
                    catch (BrisaRexException ex)
                    {
                        // Only an Error-level exception, or one that comes from X1V1, triggers the
                        // fallback or the rethrow. Any other BrisaRexException is absorbed here,
                        // and execution continues with oReturn unchanged.
                        if ((ex.Level == ExceptionLevel.Error) || (ex.Origin == ExceptionOrigin.X1V1))
                        {
                            // Example: under Default, a code 3 response leads to a local search;
                            // under X1V1Only, the same response is rethrown to the caller.
                            if (accessStrategy == PatientManager_AccessStrategy.Default)
                            {
                                TentaSuiLocali = true;
                                xex = ex;
                            }
                            else
                            {
                                throw ex;
                            }
                        }
                    }
                    #endregion

                    #region Gestione errori via X1V1 - Lettura da locale
                    if (TentaSuiLocali)
                    {
                        // Under Default without a local connection, the remote failure reaches the
                        // caller as the inner exception of a new Error.
                        if (LocalDbConnectionStringBuilder == null)
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Nessuna stringa di connessione definita per accesso locale!", xex);
                        }
                        // The local search reuses the same translated pattern and cap as the
                        // failed remote one.
                        LocalCommandHelper localCommandHelper = new LocalCommandHelper(LocalDbConnectionStringBuilder, this);
                        oReturn = localCommandHelper.ExecuteLocalCommand(opType, patient, top);
                        // Thrown even when the local search succeeds. The caller gets the local
                        // list only through this Warning, and the additional-info step below is
                        // not run on this path.
                        throw new BrisaRexException(ExceptionLevel.Warning, ExceptionOrigin.X1V1, "Nessuna risposta da X1V1, ricerca condotta solo in locale", xex, oReturn);
                    }
                    #endregion
                }
                //Accesso Locale e poi X1V1 se nessun record trovato
                else if (accessStrategy == PatientManager_AccessStrategy.LocalDatabaseThenX1V1)
                {
                    #region Accesso in locale
                    // LocalDatabaseThenX1V1 needs the local database; without it the call fails
                    // before any remote attempt.
                    if (LocalDbConnectionStringBuilder == null)
                    {
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Nessuna stringa di connessione definita per accesso locale!");
                    }
                    LocalCommandHelper localCommandHelper = new LocalCommandHelper(LocalDbConnectionStringBuilder, this);
                    oReturn = localCommandHelper.ExecuteLocalCommand(opType, patient, top);
                    #endregion

                    #region Accesso a X1V1 se non trovati record in locale
                    // Only an empty local result triggers the remote search, so even one local row
                    // is returned without asking the remote side. Exceptions from X1V1Search are
                    // not caught here, so a remote no-match surfaces as its Warning.
                    if (oReturn.Count == 0) //non c'è niente
                    {
                        oReturn = X1V1Search(opType, patient, top, useFullIIAVersion);
                    }
                    #endregion
                }

                #region Recupero informazioni aggiuntive
                // Any set bit turns on enrichment. The second test reads
                // DictionariesConnectionStringBuilder, which throws when neither connection string
                // is set, so asking for additional info with no connection string fails the whole
                // search.
                if ((AdditionalInfoMask > 0) && (DictionariesConnectionStringBuilder != null))
                {
                    // One list per dictionary table, each holding the distinct keys gathered from
                    // all found patients, so each table is queried at most once per search.
                    List<int> Ids = new List<int>();
                    List<string> CodiciNaz = new List<string>();
                    List<int> NaenseCodes = new List<int>();
                    List<string> EsenzioniCodes = new List<string>();
                    List<string> DiagnosiCodes = new List<string>();
                    List<int> MedMMGCodes = new List<int>();

                    //Popolamento liste da interrogare
                    foreach (X1V1Patient p in oReturn)
                    {
                        // Birth, residence and domicile comune codes share the Ids list because
                        // all of them key into the Comuni table. A code used by several patients
                        // or roles is added once.
                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneNascita) > 0)
                        {
                            if ((p.CodiceInternoComuneNascita != null) && (!Ids.Contains((int)p.CodiceInternoComuneNascita)))
                            {
                                Ids.Add((int)p.CodiceInternoComuneNascita);
                            }
                        }
                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneResidenza) > 0)
                        {
                            if ((p.CodiceInternoComuneResidenza != null) && (!Ids.Contains((int)p.CodiceInternoComuneResidenza)))
                            {
                                Ids.Add((int)p.CodiceInternoComuneResidenza);
                            }
                        }
                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneDomicilio) > 0)
                        {
                            if ((p.CodiceInternoComuneDomicilio != null) && (!Ids.Contains((int)p.CodiceInternoComuneDomicilio)))
                            {
                                Ids.Add((int)p.CodiceInternoComuneDomicilio);
                            }
                        }
                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.Nazionalita) > 0)
                        {
                            // Deduplication with List.Contains is case-sensitive, while matching
                            // rows back to patients later ignores case.
                            if (!CodiciNaz.Contains(p.CodiceInternoNazionalita))
                            {
                                CodiciNaz.Add(p.CodiceInternoNazionalita);
                            }
                        }
                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.AslResidenza) > 0)
                        {
                            // Both parts must be present; a patient with only the region or only
                            // the ASL code gets no residence ASL description.
                            if ((p.CodiceRegioneASLResidenza != null) && (p.CodiceASLResidenza != null))
                            {
                                //Esempio Regione 190, Asl 7 -> 190007
                                int NaenseCode = (int)p.CodiceRegioneASLResidenza * 1000 + (int)p.CodiceASLResidenza;
                                if (!NaenseCodes.Contains(NaenseCode))
                                {
                                    NaenseCodes.Add(NaenseCode);
                                }
                            }
                        }
                        // Residence and care ASL keys share NaenseCodes, since both resolve in the
                        // Naense table with the same combined form.
                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.AslAssistenza) > 0)
                        {
                            if ((p.CodiceRegioneASLAssistenza != null) && (p.CodiceASLAssistenza != null))
                            {
                                //Esempio Regione 190, Asl 7 -> 190007
                                int NaenseCode = (int)p.CodiceRegioneASLAssistenza * 1000 + (int)p.CodiceASLAssistenza;
                                if (!NaenseCodes.Contains(NaenseCode))
                                {
                                    NaenseCodes.Add(NaenseCode);
                                }
                            }
                        }
                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.Esenzioni) > 0)
                        {
                            // Each exemption adds its code. When it carries a diagnosis, it also
                            // adds the pair joined with ';', used as the key for the Diagnosi
                            // table.
                            foreach (EsenzionePersona ep in p.EsenzioniPersona)
                            {
                                if (!EsenzioniCodes.Contains(ep.CodiceEsenzione))
                                {
                                    EsenzioniCodes.Add(ep.CodiceEsenzione);
                                }
                                //Le esenzioni per diagnosi stanno a livello di paziente ma la codifica della diagnosi è legata a quella dell'esenzione
                                if (!string.IsNullOrEmpty(ep.CodiceDiagnosi))
                                {
                                    // Example: exemption "E1" with diagnosis "D2" gives "E1;D2";
                                    // the same pair found on two patients is queried once.
                                    string EsenzioniDiagnosiCombi = ep.CodiceEsenzione + ";" + ep.CodiceDiagnosi;
                                    if (!DiagnosiCodes.Contains(EsenzioniDiagnosiCombi))
                                    {
                                        DiagnosiCodes.Add(EsenzioniDiagnosiCombi);
                                    }
                                }
                            }
                        }
                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.MMG) > 0)
                        {
                            // Null or non-positive doctor codes are skipped and get no doctor
                            // details.
                            if ((p.CodiceMedicoMMG != null) && ((int)p.CodiceMedicoMMG > 0))
                            {
                                if (!MedMMGCodes.Contains((int)p.CodiceMedicoMMG))
                                {
                                    MedMMGCodes.Add((int)p.CodiceMedicoMMG);
                                }
                            }
                        }
                    }

                    #region Recupero informazioni comuni
                    // One dictionary connection serves all five lookups and is disposed at the end
                    // of the using block. The property is read again here, so a new builder is
                    // parsed.
                    using (BrisaRexConnection Conn = new BrisaRexConnection(DictionariesConnectionStringBuilder))
                    {
                        DatabaseManager dbMgr = Conn.DbMan;

                        if (Ids.Count > 0)
                        {
                            // Each lookup creates its own command, so the names @param0, @param1
                            // and so on restart for every query without clashing.
                            DbCommand oComm = dbMgr.CreateCommand();

                            string ParamsClausole = string.Empty;
                            // One placeholder per key. Example: Ids {12, 40} bind @param0=12 and
                            // @param1=40, and the clause reads "@param0,@param1" once the trailing
                            // comma is trimmed.
                            for (int i = 0; i < Ids.Count; i++)
                            {
                                string VarName = string.Format("@param{0}", i);
                                ParamsClausole += VarName + ",";

                                oComm.Parameters.Add(dbMgr.GetParameter(VarName, DbType.Int32, Ids[i]));
                            }

                            // Removes the comma left after the last placeholder; the list is not
                            // empty here because of the Count check.
                            ParamsClausole = ParamsClausole.TrimEnd(',');

                            oComm.CommandType = CommandType.Text;
                            // Only placeholder names are formatted into the SQL text; key values
                            // go in as parameters.
                            oComm.CommandText = String.Format("Select * from Comuni where CodiceInternoComune in ({0})", ParamsClausole);

                            using (DataTable oTab = dbMgr.Fill(oComm))
                            {
                                // Each row is matched against every patient and all three roles,
                                // since one comune can be the birth, residence and domicile place
                                // of several patients at once.
                                for (int i = 0; i < oTab.Rows.Count; i++)
                                {
                                    // The key column is converted to int so it can be compared
                                    // with the nullable patient codes.
                                    int curId = DataHelper.CastField<int>(oTab.Rows[i], "CodiceInternoComune");

                                    //nasce, residenza e domicilio possono coincidere
                                    foreach (X1V1Patient p in oReturn)
                                    {
                                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneNascita) > 0)
                                        {
                                            // Nullable comparison: a patient with no birth comune
                                            // code never matches.
                                            if (p.CodiceInternoComuneNascita == curId)
                                            {
                                                // Row data is written into the object held by
                                                // p.ComuneNascita, so the patient in the returned
                                                // list is updated in place.
                                                LocalCommandHelper.FillDataComune(p.ComuneNascita, oTab.Rows[i]);
                                            }
                                        }
                                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneResidenza) > 0)
                                        {
                                            if (p.CodiceInternoComuneResidenza == curId)
                                            {
                                                LocalCommandHelper.FillDataComune(p.ComuneResidenza, oTab.Rows[i]);
                                            }
                                        }
                                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.ComuneDomicilio) > 0)
                                        {
                                            if (p.CodiceInternoComuneDomicilio == curId)
                                            {
                                                LocalCommandHelper.FillDataComune(p.ComuneDomicilio, oTab.Rows[i]);
                                            }
                                        }
                                    }
                                }
                            }
                        }


                        #endregion

                        #region Recupero informazioni naense
                        // ASL descriptions are fetched only if at least one patient supplied both
                        // region and ASL codes for a requested kind.
                        if (NaenseCodes.Count > 0)
                        {
                            DbCommand oComm = dbMgr.CreateCommand();

                            string ParamsClausole = string.Empty;
                            for (int i = 0; i < NaenseCodes.Count; i++)
                            {
                                string VarName = string.Format("@param{0}", i);
                                ParamsClausole += VarName + ",";

                                // Combined region and ASL keys are bound as Int32.
                                oComm.Parameters.Add(dbMgr.GetParameter(VarName, DbType.Int32, NaenseCodes[i]));
                            }

                            ParamsClausole = ParamsClausole.TrimEnd(',');

                            oComm.CommandType = CommandType.Text;
                            oComm.CommandText = String.Format("Select * from Naense where CodiceASL in ({0})", ParamsClausole);

                            using (DataTable oTab = dbMgr.Fill(oComm))
                            {
                                for (int i = 0; i < oTab.Rows.Count; i++)
                                {
                                    // CodiceASL is compared with the combined key built while
                                    // collecting, region times 1000 plus ASL.
                                    int ASLCode = DataHelper.CastField<int>(oTab.Rows[i], "CodiceASL");

                                    //asl di residenza e di domicilio possono coincidere
                                    foreach (X1V1Patient p in oReturn)
                                    {
                                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.AslResidenza) > 0)
                                        {
                                            // The key is rebuilt the same way as during
                                            // collection. Lifted nullable arithmetic gives null
                                            // when either part is missing, and null never equals
                                            // ASLCode. Example: region 80 with a null ASL gives
                                            // null, so no description is set.
                                            int? description = (p.CodiceRegioneASLResidenza * 1000) + p.CodiceASLResidenza;
                                            if (description == ASLCode)
                                            {
                                                // The DescrizioneASL column goes into the patient's
                                                // ASLResidenza object.
                                                p.ASLResidenza.DescrizioneAsl = DataHelper.CastField<string>(oTab.Rows[i], "DescrizioneASL");
                                            }
                                        }
                                        // One row can match both the residence and the care ASL of
                                        // the same patient; both are filled.
                                        if ((AdditionalInfoMask & PatientManager_AdditionalInfo.AslAssistenza) > 0)
                                        {
                                            int? description = (p.CodiceRegioneASLAssistenza * 1000) + p.CodiceASLAssistenza;
                                            if (description == ASLCode)
                                            {
                                                p.ASLAssistenza.DescrizioneAsl = DataHelper.CastField<string>(oTab.Rows[i], "DescrizioneASL");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        #region Recupero informazioni nazionalità
                        // Nationality keys are bound as strings, unlike the integer keys of Comuni
                        // and Naense.
                        if (CodiciNaz.Count > 0)
                        {
                            DbCommand oComm = dbMgr.CreateCommand();

                            string ParamsClausole = string.Empty;
                            for (int i = 0; i < CodiciNaz.Count; i++)
                            {
                                string VarName = string.Format("@param{0}", i);
                                ParamsClausole += VarName + ",";

                                oComm.Parameters.Add(dbMgr.GetParameter(VarName, DbType.String, CodiciNaz[i]));
                            }

                            ParamsClausole = ParamsClausole.TrimEnd(',');

                            oComm.CommandType = CommandType.Text;
                            oComm.CommandText = String.Format("Select * from Nazionalita where CodiceInterno in ({0})", ParamsClausole);

                            using (DataTable oTab = dbMgr.Fill(oComm))
                            {
                                for (int i = 0; i < oTab.Rows.Count; i++)
                                {
                                    // The CodiceInterno column is read as string to compare with
                                    // each patient's nationality code.
                                    string curId = DataHelper.CastField<string>(oTab.Rows[i], "CodiceInterno");

                                    //più di un paziente può avere la stessa nazionalità
                                    foreach (X1V1Patient p in oReturn)
                                    {
                                        // Case-insensitive match, so a row keyed "ab" fills a
                                        // patient whose code is "AB".
                                        if (string.Compare(p.CodiceInternoNazionalita, curId, true) == 0)
                                        {
                                            LocalCommandHelper.FillDataNazione(p.Nazionalita, oTab.Rows[i]);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        #region Recupero informazioni esenzioni e diagnosi per esenzioni
                        // The diagnosis lookup sits inside this block because DiagnosiCodes only
                        // gets entries while exemptions are walked.
                        if (EsenzioniCodes.Count > 0)
                        {
                            DbCommand oComm = dbMgr.CreateCommand();

                            #region Informazioni esenzioni
                            string ParamsClausole = string.Empty;
                            for (int i = 0; i < EsenzioniCodes.Count; i++)
                            {
                                string VarName = string.Format("@param{0}", i);
                                ParamsClausole += VarName + ",";

                                oComm.Parameters.Add(dbMgr.GetParameter(VarName, DbType.String, EsenzioniCodes[i]));
                            }

                            ParamsClausole = ParamsClausole.TrimEnd(',');

                            oComm.CommandType = CommandType.Text;
                            oComm.CommandText = String.Format("Select * from Esenzioni where CodiceEsenzione in ({0})", ParamsClausole);

                            using (DataTable oTab = dbMgr.Fill(oComm))
                            {
                                for (int i = 0; i < oTab.Rows.Count; i++)
                                {
                                    // Each exemption row is matched, ignoring case, against every
                                    // exemption of every found patient.
                                    string curId = DataHelper.CastField<string>(oTab.Rows[i], "CodiceEsenzione");

                                    foreach (X1V1Patient p in oReturn)
                                    {
                                        // A patient with several exemptions of the same code gets
                                        // each one filled from the same row.
                                        foreach (EsenzionePersona ep in p.EsenzioniPersona)
                                        {
                                            if (string.Compare(ep.CodiceEsenzione, curId, true) == 0)
                                            {
                                                LocalCommandHelper.FillDataEsenzione(ep.Esenzione, oTab.Rows[i]);
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Informazioni diagnosi
                            if (DiagnosiCodes.Count > 0)
                            {
                                // A new command is required: the exemption command still holds
                                // @param0 and the following parameters, and reusing it would bind
                                // duplicate names.
                                oComm = dbMgr.CreateCommand();

                                ParamsClausole = string.Empty;
                                for (int i = 0; i < DiagnosiCodes.Count; i++)
                                {
                                    string VarName = string.Format("@param{0}", i);
                                    ParamsClausole += VarName + ",";

                                    oComm.Parameters.Add(dbMgr.GetParameter(VarName, DbType.String, DiagnosiCodes[i]));
                                }

                                ParamsClausole = ParamsClausole.TrimEnd(',');

                                oComm.CommandType = CommandType.Text;
                                // The SQL rebuilds the same 'exemption;diagnosis' composite on the
                                // table side, so it can be compared with the combined keys in the
                                // IN list.
                                oComm.CommandText = String.Format("Select * from Diagnosi where (CodiceEsenzione + ';' + CodiceDiagnosi) in ({0})", ParamsClausole);

                                using (DataTable oTab = dbMgr.Fill(oComm))
                                {
                                    for (int i = 0; i < oTab.Rows.Count; i++)
                                    {
                                        // Rows are matched back through a column named Key. For a
                                        // match, that column must hold the same combined
                                        // 'exemption;diagnosis' text the patient side builds.
                                        string curId = DataHelper.CastField<string>(oTab.Rows[i], "Key");

                                        foreach (X1V1Patient p in oReturn)
                                        {
                                            foreach (EsenzionePersona ep in p.EsenzioniPersona)
                                            {
                                                // The patient-side key is rebuilt the same way as
                                                // during collection and compared ignoring case.
                                                if (string.Compare(ep.CodiceEsenzione + ";" + ep.CodiceDiagnosi, curId, true) == 0)
                                                {
                                                    LocalCommandHelper.FillDataDiagnosi(ep.Diagnosi, oTab.Rows[i]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        #endregion

                        #region Recupero informazioni MMG
                        if (MedMMGCodes.Count > 0)
                        {
                            DbCommand oComm = dbMgr.CreateCommand();

                            string ParamsClausole = string.Empty;
                            // Doctor codes were gathered as distinct positive integers.
                            for (int i = 0; i < MedMMGCodes.Count; i++)
                            {
                                string VarName = string.Format("@param{0}", i);
                                ParamsClausole += VarName + ",";

                                oComm.Parameters.Add(dbMgr.GetParameter(VarName, DbType.String, MedMMGCodes[i]));
                            }

                            ParamsClausole = ParamsClausole.TrimEnd(',');

                            oComm.CommandType = CommandType.Text;
                            oComm.CommandText = String.Format("Select * from MMG where CodiceMedicoMMG in ({0})", ParamsClausole);

                            using (DataTable oTab = dbMgr.Fill(oComm))
                            {
                                for (int i = 0; i < oTab.Rows.Count; i++)
                                {
                                    // The row's doctor code is read as int to compare with the
                                    // nullable patient code.
                                    int curId = DataHelper.CastField<int>(oTab.Rows[i], "CodiceMedicoMMG");

                                    foreach (X1V1Patient p in oReturn)
                                    {
                                        // Null check first, then equality with the row's code;
                                        // only patients with that doctor get MedicoMMG filled.
                                        if ((p.CodiceMedicoMMG != null) && (p.CodiceMedicoMMG == curId))
                                        {
                                            LocalCommandHelper.FillDataMedico(p.MedicoMMG, oTab.Rows[i]);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
                #endregion

                // Returns the list whose patients were enriched in place by the lookups above.
                return oReturn;
            }
            catch (BrisaRexException gex)
            {
                // Passes BrisaRexExceptions on unchanged, including the remote Warnings and Errors
                // that carry a list.
                throw gex;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a database error in the dictionary lookups, becomes
                // an Error with Internal origin.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED, ex);
            }
        }

        /// <summary>
        /// Runs a raw command string against the local database only, with no remote call and no
        /// additional info. It reads LocalDbConnectionStringBuilder without checking it, so a local
        /// connection must be configured first.
        /// </summary>
        internal X1V1PatientList FindPatientsOnLocalDatabase(string command)
        {
            LocalCommandHelper localCommandHelper = new LocalCommandHelper(LocalDbConnectionStringBuilder, this);
            return localCommandHelper.ExecuteLocalCommand(PatientManager_OperationType.Select, command);
        }

        /// <summary>
        /// One remote search. It builds an HL7 request from the pattern and cap, wraps it in a SOAP
        /// envelope, passes it through HandleSecurity and sends it, then parses the HL7 reply into
        /// a list that also carries a DataTable copy. An outcome of "1" is turned into an exception
        /// that carries the list, so callers return normally only for other outcome values.
        /// </summary>
        private X1V1PatientList X1V1Search(PatientManager_OperationType opType, X1V1Patient patient, int top, bool useFullIIAVersion)
        {
            // Path sent with the request, the same one the insert and update methods use.
            string URL_EXT = "/ConsultazioneAnagrafeWeb/X1V1IIAService";

            // GatewayDLLVersion, IiaActorCode and AslSenderCode come from the instance and its
            // base class and go into every HL7 message.
            string requestPayload = Hl7Helper.CreateHl7Message(opType, GatewayDLLVersion, IiaActorCode, AslSenderCode, patient, top);
            string originalMessage = SoapHelper.CreateSoapMessage(opType, URL_EXT, requestPayload, UseSecurityFlag, IiaActorCode, WebServiceEndpoint.Version, useFullIIAVersion);
            // HandleSecurity runs after the envelope is built, so it receives the finished SOAP
            // text.
            originalMessage = HandleSecurity(originalMessage);

            string responseMessage = string.Empty;
            try
            {
                // Only the send is guarded. A non-BrisaRex failure here becomes an Error with
                // Internal origin, which the Default strategy in FindPatients treats as a reason
                // to fall back to local.
                responseMessage = SendSoapMessage(originalMessage,
                    URL_EXT,
                    WebServiceEndpoint,
                    SecurityToken);
            }
            catch (BrisaRexException gex)
            {
                throw gex;
            }
            catch (Exception ex)
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED, ex);
            }
            finally
            {
                // Logged at Trace level whether the send succeeded or failed.
                LogMessage(String.Format("GatewayClientUrlExt: {0} - GatewayWebServiceEndpoint: {1} - GatewayWebServiceEndpointVersion: {2} - ", URL_EXT, WebServiceEndpoint.Url, WebServiceEndpoint.Version), LoggingLevel.Trace);
            }

            // SOAP unwrap and HL7 parsing sit outside the guarded block; their exceptions reach
            // the caller's own handlers.
            string xmlRisposta = SoapHelper.GetHl7Response(responseMessage, opType);
            // The HL7 parser gets the local connection builder, which is null when no local
            // database is configured.
            Hl7Helper hl7Helper = new Hl7Helper(LocalDbConnectionStringBuilder, this);
            X1V1PatientList oReturn = hl7Helper.GetPatientList(xmlRisposta);
            // The DataTable view is attached before the outcome checks, so the exceptions below
            // carry a list with its Table already set.
            oReturn.Table = LocalCommandHelper.FromX1V1PatientListToDataTable(oReturn);

            //Espressione dell'esito in termini di eccezioni
            if (oReturn.Hl7QueryResultOutcome == "1")
            {
                // Example: outcome "1" with code 1 gives a Warning, code 3 an Error, and code 7 an
                // Error whose message starts with "ErrorCode: 7 - "; each one carries the parsed
                // list.
                switch (oReturn.Hl7QueryResultCode)
                {
                    //"1" - nessun match
                    case 1:
                        {
                            throw new BrisaRexException(ExceptionLevel.Warning, ExceptionOrigin.X1V1, "ErrorCode: 1 - " + oReturn.Hl7QueryResultDescription, null, oReturn);
                        }
                    //"3" - troppi match
                    case 3:
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "ErrorCode: 3 - " + oReturn.Hl7QueryResultDescription, null, oReturn);
                        }
                    //Nessun altro esito atteso, ma nel dubbio gestisco
                    default:
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "ErrorCode: " + oReturn.Hl7QueryResultCode.ToString() + " - " + oReturn.Hl7QueryResultDescription, null, oReturn);
                        }
                }
            }

            return oReturn;
        }

        #region SynchronizePatient
        /// <summary>
        /// Synchronizes without conditions: the flag is false, and -1 turns off the age check,
        /// which needs a positive value.
        /// </summary>
        internal X1V1PatientList SynchronizePatient(string patientIdentifier, PatientManager_PatientIdentifierType patientIdentifierType)
        {
            return InternalSynchronize(patientIdentifier, patientIdentifierType, false, -1);
        }

        /// <summary>
        /// When onlyIfNotPresentInLocal is true, patients that already have exactly one local row
        /// are returned as stored, with no remote read.
        /// </summary>
        internal X1V1PatientList SynchronizePatient(string patientIdentifier, PatientManager_PatientIdentifierType patientIdentifierType, bool onlyIfNotPresentInLocal)
        {
            return InternalSynchronize(patientIdentifier, patientIdentifierType, onlyIfNotPresentInLocal, -1);
        }

        /// <summary>
        /// Age threshold in milliseconds; zero or a negative value turns off the check.
        /// </summary>
        internal X1V1PatientList SynchronizePatient(string patientIdentifier, PatientManager_PatientIdentifierType patientIdentifierType, int onlyIfSynchIsOlderThan)
        {
            return InternalSynchronize(patientIdentifier, patientIdentifierType, false, onlyIfSynchIsOlderThan);
        }

        /// <summary>
        /// Esegue la sincronizzazione dei dati su tabella locale con i dati passati dal sistema X1V1
        /// </summary>
        /// <param name="patientIdentifier">ID della persona o master originario.</param>
        /// <param name="patientIdentifierType">PatientIdentifierType contenente il tipo del valore di ID passato.</param>
        /// <param name="onlyIfNotPresentInLocal">Sincronizza solo se il dato non è presente in locale </param>
        /// <returns>Lista di X1V1Patient aggiornati</returns>
        private X1V1PatientList InternalSynchronize(string patientIdentifier, PatientManager_PatientIdentifierType patientIdentifierType, bool onlyIfNotPresentInLocal, int onlyIfSynchIsOlderThan)
        {
            // The outer try logs each failure once before rethrowing; the inner try turns
            // unexpected exceptions into Error BrisaRexExceptions with Internal origin.
            try
            {
                try
                {
                    #region Controlli preliminari
                    // Synchronization writes to StoricoPersona, so it refuses X1V1Only and a
                    // missing local builder; Default and LocalDatabaseThenX1V1 both pass.
                    if ((CurrentAccessStrategy == PatientManager_AccessStrategy.X1V1Only) || (LocalDbConnectionStringBuilder == null))
                    {
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "Access strategy must be locals!");
                    }
                    // Required because new local rows take ModifyUser and ModifySource as
                    // inserting and modifying user and source.
                    if ((string.IsNullOrEmpty(ModifyUser)) || (string.IsNullOrEmpty(ModifySource)))
                    {
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "No Modify User and/or Modify Source defined!");
                    }
                    #endregion

                    #region Ricerca pazienti di interesse
                    string clausola = string.Empty;
                    //estraggo i pazienti che mi interessano dal locale se esistono
                    X1V1PatientList listaPazientiDaSincronizzare;
                    if (patientIdentifierType != PatientManager_PatientIdentifierType.idPersona)
                    {
                        // The enum member name becomes the command keyword, so the clause reads
                        // "<name>:<value>" and is parsed by CommandHelper.Parse like any other
                        // command string.
                        clausola = String.Format("{0}:{1}", patientIdentifierType.ToString(), patientIdentifier);
                        // Remote-only search with useFullIIAVersion false. A remote no-match is a
                        // Warning that reaches the outer handlers and ends the synchronization.
                        listaPazientiDaSincronizzare = FindPatients(clausola, false, PatientManager_AccessStrategy.X1V1Only, PatientManager_AdditionalInfo.None);
                    }
                    else
                    {
                        //Costruzione di un paziente fittizio poiché idPersona non è fra i comandi supportati da X1V1
                        X1V1Patient patientPattern = new X1V1Patient();
                        try
                        {
                            // Non-numeric or overflowing identifiers fail to convert and are
                            // reported with the offending value.
                            patientPattern.IdPersona = Convert.ToInt64(patientIdentifier);
                        }
                        catch
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, String.Format("{0}: {1}", "Conversion of IdPersona to long failed", patientIdentifier));
                        }
                        // A one-item list holding a pattern that carries only IdPersona, so the
                        // loop below runs once for that identifier.
                        listaPazientiDaSincronizzare = new X1V1PatientList();
                        listaPazientiDaSincronizzare.Add(patientPattern);
                    }
                    #endregion

                    #region Ricerca dati su X1V1 e salvataggio su locale
                    X1V1PatientList pazientiAggiornati = new X1V1PatientList();
                    // Candidates are handled one by one. A failure for one ends the loop, but
                    // earlier patients stay written, since each local write commits in its own
                    // transaction.
                    foreach (X1V1Patient paziente in listaPazientiDaSincronizzare)
                    {
                        #region Ricerca su locale
                        LocalCommandHelper localCommandHelper = new LocalCommandHelper(LocalDbConnectionStringBuilder, this);
                        clausola = "ID_PERSONA:" + paziente.IdPersona.ToString();
                        // Local read by ID_PERSONA; zero or several rows skip the shortcut below
                        // and go on to the remote read.
                        X1V1PatientList localCopyOfpatient = localCommandHelper.ExecuteLocalCommand(PatientManager_OperationType.Select, clausola);

                        if (localCopyOfpatient.Count == 1)
                        {
                            // Example: onlyIfSynchIsOlderThan 60000 with last sync at 10:00:00. At
                            // 10:00:30 the sum, 10:01:00, is still ahead of now, so the local copy
                            // is returned; at 10:02:00 it is behind and the patient is refreshed.
                            // A row with no sync timestamp is refreshed unless
                            // onlyIfNotPresentInLocal is set.
                            if (onlyIfNotPresentInLocal || (onlyIfSynchIsOlderThan > 0 && localCopyOfpatient[0].TimestampUltimaSincronizzX1V1.HasValue && DateTime.Compare(localCopyOfpatient[0].TimestampUltimaSincronizzX1V1.Value.AddMilliseconds(onlyIfSynchIsOlderThan), DateTime.Now) > 0))
                            {
                                //Il paziente è presente in locale e non vogliamo sincronizzare il 
                                //paziente in quanto già presente in DB locale 
                                //OPPURE il dato in locale vs era già stato sincronizzato negli ultimi j millisecondi
                                pazientiAggiornati.Add(localCopyOfpatient[0]); //P.S.: così facendo NON SI AGGIORNANO MAI I TIMESTAMP
                                continue;
                            }
                        }
                        #endregion

                        #region Ricerca su X1V1
                        clausola = "ID_PERSONA:" + paziente.IdPersona.ToString();
                        // This remote read passes useFullIIAVersion true, unlike the candidate
                        // search above. Anything but exactly one result stops the synchronization
                        // with an error.
                        X1V1PatientList listaPazientiDaAggiornare = FindPatients(clausola, true, PatientManager_AccessStrategy.X1V1Only, PatientManager_AdditionalInfo.None);
                        if (listaPazientiDaAggiornare.Count != 1)
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, String.Format("{0}: {1}!", "X1 returned 0 elements for IdPersona", paziente.IdPersona));
                        }
                        #endregion

                        #region Salvataggio su locale
                        //Rilettura da locale (per allineare un eventuale proprietà correttiva)
                        //Impostato timestamp ultima sincronizzazione
                        //lancio aggiornamento o inserimento nella tabella locale
                        localCopyOfpatient = localCommandHelper.ExecuteLocalCommand(PatientManager_OperationType.Select, clausola);
                        // The local read is repeated after the remote call and decides between
                        // insert and update; more than one local row for the IdPersona is an
                        // error.
                        if (localCopyOfpatient.Count == 0) //paziente non presente in locale
                        {
                            // A new local row records ModifyUser and ModifySource as both
                            // inserting and last modifier, with the current time as sync time.
                            listaPazientiDaAggiornare[0].UtenteInserimento = ModifyUser;
                            listaPazientiDaAggiornare[0].FonteInserimento = ModifySource;
                            listaPazientiDaAggiornare[0].UtenteUltimaModifica = ModifyUser;
                            listaPazientiDaAggiornare[0].FonteUltimaModifica = ModifySource;
                            listaPazientiDaAggiornare[0].TimestampUltimaSincronizzX1V1 = DateTime.Now;
                            InsertPatientLocal(listaPazientiDaAggiornare[0]);
                            pazientiAggiornati.Add(listaPazientiDaAggiornare[0]);
                        }
                        else if (localCopyOfpatient.Count == 1) //paziente presente in locale
                        {
                            // An existing row gets the reserved name as last modifier. The update
                            // handler sets only the fields it lists, so insertion user, source and
                            // timestamp stay as stored.
                            listaPazientiDaAggiornare[0].UtenteUltimaModifica = PatientManager_X1V1UserAndSource;
                            listaPazientiDaAggiornare[0].FonteUltimaModifica = PatientManager_X1V1UserAndSource;
                            listaPazientiDaAggiornare[0].TimestampUltimaSincronizzX1V1 = DateTime.Now;
                            // UpdatePatientLocal goes straight to the local handler with Ok_Sent
                            // status; no remote update is sent.
                            UpdatePatientLocal(listaPazientiDaAggiornare[0]);
                            pazientiAggiornati.Add(listaPazientiDaAggiornare[0]);
                        }
                        else
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, String.Format("Found more than one record for IdPersona {0} on local source!", paziente.IdPersona));
                        }
                        #endregion
                    }
                    #endregion

                    // Holds one patient per candidate: either the unchanged local copy or the
                    // remote record just stored.
                    return pazientiAggiornati;
                }
                catch (BrisaRexException gex)
                {
                    throw gex;
                }
                catch (Exception ex)
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED, ex);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw ex;
            }
        }
        #endregion

        #region Get Set Identifiers

        public string GetIdMasterFromIdPersona(long idPersona)
        {
            // Lookups that start from IdPersona pass true, which becomes useFullIIAVersion on any
            // remote search; the reverse lookups pass false.
            string Identifier = GetAnIdentifierFromAnother(idPersona.ToString(), PatientManager_ConvertibleIdentifierType.IdPersona, PatientManager_ConvertibleIdentifierType.IdMaster, true);
            return Identifier;
        }

        public string GetIdRegionalePersonaFromIdPersona(long idPersona)
        {
            string Identifier = GetAnIdentifierFromAnother(idPersona.ToString(), PatientManager_ConvertibleIdentifierType.IdPersona, PatientManager_ConvertibleIdentifierType.IdRegionalePersona, true);
            return Identifier;
        }

        public long? GetIdPersonaFromIdMaster(string idMaster)
        {
            // An empty result string fails Int64 conversion, so no match gives null; a
            // multiple-match error still comes out as an exception.
            string Identifier = GetAnIdentifierFromAnother(idMaster, PatientManager_ConvertibleIdentifierType.IdMaster, PatientManager_ConvertibleIdentifierType.IdPersona, false);

            long? ret = null;
            try
            {
                ret = Convert.ToInt64(Identifier);
            }
            catch
            {
                ret = null;
            }

            return ret;
        }

        public long? GetIdPersonaFromIdRegionalePersona(string idRegionalePersona)
        {
            // Same conversion rule as GetIdPersonaFromIdMaster: an empty or non-numeric identifier
            // becomes null.
            string Identifier = GetAnIdentifierFromAnother(idRegionalePersona, PatientManager_ConvertibleIdentifierType.IdRegionalePersona, PatientManager_ConvertibleIdentifierType.IdPersona, false);

            long? ret = null;
            try
            {
                ret = Convert.ToInt64(Identifier);
            }
            catch
            {
                ret = null;
            }

            return ret;
        }

        /// <summary>
        /// Recupera l'identificativo 'to' a partire dall'identificativo 'from'; uno dei due deve essere IdPersona
        /// </summary>
        private string GetAnIdentifierFromAnother(string input, PatientManager_ConvertibleIdentifierType from, PatientManager_ConvertibleIdentifierType to, bool forceX1V1)
        {
            try
            {
                try
                {
                    // Exactly one of the two sides must be IdPersona. Example: IdMaster to
                    // IdRegionalePersona is rejected, and so is IdPersona to IdPersona.
                    if (((from == PatientManager_ConvertibleIdentifierType.IdPersona) && (to == PatientManager_ConvertibleIdentifierType.IdPersona))
                        || ((from != PatientManager_ConvertibleIdentifierType.IdPersona) && (to != PatientManager_ConvertibleIdentifierType.IdPersona)))
                    {
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format("Bad input and output identifiers defined; From: {0} - To: {1}", from.ToString(), to.ToString()));
                    }

                    // IdPersona values go in bare, other identifiers in double quotes. Example:
                    // from IdMaster with input M7 gives IdMaster:"M7"; from IdPersona with 42
                    // gives IdPersona:42.
                    string clausola = String.Format("{0}:{1}", from.ToString(), from == PatientManager_ConvertibleIdentifierType.IdPersona ? input : "\"" + input + "\"");
                    X1V1PatientList resultPatient = null;
                    bool FoundOnLocal = false;

                    // The local database is tried first when one is configured and the strategy is
                    // not X1V1Only. FoundOnLocal only records that it was queried, not that it
                    // returned rows.
                    if ((CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only) && (LocalDbConnectionStringBuilder != null))
                    {
                        FoundOnLocal = true;
                        LocalCommandHelper localCommandHelper = new LocalCommandHelper(LocalDbConnectionStringBuilder, this);

                        resultPatient = localCommandHelper.ExecuteLocalCommand(PatientManager_OperationType.Select, clausola);
                    }

                    // An empty local result, or no local query at all, sends the same clause to
                    // the remote side only.
                    if ((resultPatient == null) || (resultPatient.Count == 0))
                    {
                        resultPatient = FindPatients(clausola, forceX1V1, PatientManager_AccessStrategy.X1V1Only, PatientManager_AdditionalInfo.None);
                    }

                    if (resultPatient.Count == 0)
                    {
                        // An empty result list gives an empty string, which the wrappers that
                        // return long turn into null.
                        return string.Empty;
                    }
                    else if (resultPatient.Count == 1)
                    {
                        switch (to)
                        {
                            case PatientManager_ConvertibleIdentifierType.IdPersona:
                                // A null IdPersona formats as an empty string.
                                return resultPatient[0].IdPersona.ToString();
                            case PatientManager_ConvertibleIdentifierType.IdMaster:
                                return resultPatient[0].IdMaster;
                            case PatientManager_ConvertibleIdentifierType.IdRegionalePersona:
                                return resultPatient[0].IdRegionalePersona;
                            default:
                                // Other enum values raise NotSupportedException, which the inner
                                // catch wraps into an Error BrisaRexException.
                                throw new NotSupportedException("Enum non previsto in funzione GetAnIdentifierFromAnother: " + to.ToString());
                        }
                    }
                    else
                    {
                        // Several records are an error; the message names whether the local
                        // database was queried, along with the identifier type and value.
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, String.Format("{0}: multiple records for {1} value {2}", FoundOnLocal ? "Found on local database" : "No local found records", from.ToString(), input));
                    }
                }
                catch (BrisaRexException iex)
                {
                    throw (iex);
                }
                catch (Exception ex)
                {
                    // Unexpected failures are wrapped, then logged by the outer catch before being
                    // rethrown.
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED, ex);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw ex;
            }
        }

        #endregion

        #region Insert

        /// <summary>
        /// Inserisce un paziente su X1V1 e lo storicizza in locale
        /// </summary>
        /// <returns>idPersona</returns>
        public long? InsertPatient(X1V1Patient patient)
        {
            string debugResponse = string.Empty;
            // Discards the raw HL7 response text that the internal overload returns through
            // debugResponse.
            return InsertPatient(patient, out debugResponse);
        }

        /// <summary>
        /// Inserisce un paziente su X1V1 e lo storicizza in locale
        /// </summary>
        /// <returns>idPersona</returns>
        internal long? InsertPatient(X1V1Patient patient, out string debugResponse)
        {
            #region Check Variabili - Lato X1V1
            // The user and source check applies only when a local copy will be written; with
            // X1V1Only, empty values are accepted and sent as they are.
            if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only)
            {
                if ((string.IsNullOrEmpty(ModifyUser)) || (string.IsNullOrEmpty(ModifySource)))
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "No Modify User and/or Modify Source defined!");
                }
            }

            // Creation and last-modification fields are stamped before the message is built, so
            // the same values reach both the HL7 builder and any local row.
            patient.UtenteInserimento = patient.UtenteUltimaModifica = ModifyUser;
            patient.FonteInserimento = patient.FonteUltimaModifica = ModifySource;
            #endregion

            #region Variabili di supporto
            debugResponse = string.Empty;
            string requestPayload = string.Empty;
            string operationExceptionMessage = null;
            string log_outcome = null;
            bool sendToLocal = false;
            #endregion

            #region Check Variabili - Lato Locale
            // A local copy is required for Default and LocalDatabaseThenX1V1. sendToLocal then
            // tracks whether it will still be written once the remote outcome is known.
            if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only)
            {
                if (string.IsNullOrEmpty(LocalDbConnectionString))
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "No local connection string defined!");
                }
                sendToLocal = true;
            }
            #endregion

            //IIA changerequest30-31iun
            const string URL_EXT = "/ConsultazioneAnagrafeWeb/X1V1IIAService";
            try
            {
                // Mandatory data: surname, name, a birth date after DateTime.MinValue, sex, a
                // positive birth comune code and a nationality code. A null comune code also fails
                // the greater-than-zero test.
                if ((string.IsNullOrEmpty(patient.Cognome)) || (string.IsNullOrEmpty(patient.Nome)) ||
                  (patient.DataNascita <= DateTime.MinValue) || (string.IsNullOrEmpty(patient.Sesso))
                  || (!(patient.CodiceInternoComuneNascita > 0)) || (string.IsNullOrEmpty(patient.CodiceInternoNazionalita)))
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, BrisaRexLangResources.INSERT_INSUFF_DATA);
                }

                // Trimmed in place before the HL7 message is built, so the caller's object keeps
                // the trimmed values.
                patient.Cognome = patient.Cognome.Trim();
                patient.Nome = patient.Nome.Trim();
                patient.Sesso = patient.Sesso.Trim();
                // Top is 0 because no result cap applies to an insert.
                requestPayload = Hl7Helper.CreateHl7Message(PatientManager_OperationType.Insert, GatewayDLLVersion, IiaActorCode, AslSenderCode, patient, 0);
                string originalMessage = SoapHelper.CreateSoapMessage(PatientManager_OperationType.Insert, URL_EXT, requestPayload, UseSecurityFlag, IiaActorCode, WebServiceEndpoint.Version, false);
                originalMessage = HandleSecurity(originalMessage);

                // Set only when the remote call failed and the local insert goes ahead anyway; it
                // then becomes the inner exception of the final Warning.
                Exception X1V1Exception = null;
                try
                {
                    string responseMessage = SendSoapMessage(originalMessage,
                        URL_EXT,
                        WebServiceEndpoint,
                        SecurityToken);

                    string xmlMessageBodyRisposta = SoapHelper.GetHl7Response(responseMessage, PatientManager_OperationType.Insert);

                    debugResponse = xmlMessageBodyRisposta;

                    Hl7Helper hl7Helper = new Hl7Helper(LocalDbConnectionStringBuilder, this);
                    string operationResult;
                    bool isOk;

                    #region Analisi Ack Response
                    // A non-empty operationResult means the remote side reported something, and
                    // isOk chooses between Warning and Error.
                    hl7Helper.GetACKResponse(xmlMessageBodyRisposta, out operationResult, out isOk);
                    //Operazione andata a male, eccezione lanciata con IIA che mantiene il messaggio di risposta
                    if (!string.IsNullOrEmpty(operationResult))
                    {
                        //Addizione localizzata, replicata anche su wsdl
                        if (sendToLocal)
                        {
                            sendToLocal = false; //Evita di sparire su locale (storica persona)
                            operationResult = operationResult + ".";
                        }
                        // Thrown inside the guarded block. Since sendToLocal was cleared, the
                        // catch below rethrows it, and nothing is written locally whether the
                        // report was a warning or an error.
                        throw new BrisaRexException(
                            isOk ? ExceptionLevel.Warning : ExceptionLevel.Error,
                            ExceptionOrigin.X1V1,
                            isOk ? "Operazione eseguita con segnalazioni da X1V1" : "ErrorCode: " + operationResult);
                    }
                    #endregion

                    // On a clean acknowledgement, the new IdPersona comes from the response and
                    // the log status is Ok_Sent.
                    patient.IdPersona = hl7Helper.GetIdPersona(xmlMessageBodyRisposta);
                    log_outcome = PatientManager_LogTableRecordStatus.Ok_Sent.ToString();
                    operationExceptionMessage = null;
                }
                catch (Exception ex)
                {
                    //Caricamento in locale richiesto e possibile
                    if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only)
                    {
                        // Any other failure, from the send, the SOAP unwrap or the HL7 parsing,
                        // leads to a local insert under a temporary IdPersona from
                        // get_faked_IdPersona, logged as Error_Connection with the exception text.
                        if (sendToLocal)
                        {
                            X1V1Exception = ex;
                            log_outcome = PatientManager_LogTableRecordStatus.Error_Connection.ToString();
                            operationExceptionMessage = ex.ToString();
                            patient.IdPersona = get_faked_IdPersona();
                            // Without a temporary id, the local insert is dropped and the whole
                            // insert fails.
                            if (!patient.IdPersona.HasValue)
                            {
                                sendToLocal = false;
                                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                            BrisaRexLangResources.INSERT_FAKE_ID_FAILED);
                            }
                        }
                        else
                        {
                            throw;
                        }
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    // Trace log of the endpoint used, written whatever the outcome.
                    LogMessage(String.Format("GatewayClientUrlExt: {0} - GatewayWebServiceEndpoint: {1} - GatewayWebServiceEndpointVersion: {2} - ", URL_EXT, WebServiceEndpoint.Url, WebServiceEndpoint.Version), LoggingLevel.Trace);
                }

                //Entra in Locale se 
                if (sendToLocal)
                {
                    // Runs after a remote success and after a remote failure with a temporary id;
                    // the Log row's status and exception text tell the two apart.
                    InsertPatientCommonHandler(patient, operationExceptionMessage, log_outcome);
                    if (X1V1Exception != null)
                    {
                        // The local row exists but the remote result is unknown, so the caller
                        // gets a Warning and not the returned id.
                        throw new BrisaRexException(
                                ExceptionLevel.Warning,
                                ExceptionOrigin.Internal,
                                BrisaRexLangResources.INSERT_UNKNOWN_RESULT,
                                X1V1Exception);
                    }
                }

            }
            catch (BrisaRexException)
            {
                // BrisaRexExceptions, including the Warning above, go out unchanged; other
                // failures are logged and wrapped.
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                            BrisaRexLangResources.INSERT_INTERNAL_ERROR +
                            " - " +
                            BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED,
                            ex);
            }
            // The id set from the response, or by get_faked_IdPersona before an unknown-result
            // Warning, which does not return here.
            return patient.IdPersona;
        }

        /// <summary>
        /// Ottiene un idPersona utilizzabile su uso interno (per identificare univocamente un paziente sul locale).
        /// Utilizza il metodo record di posizione storage
        /// </summary>
        private long? get_faked_IdPersona()
        {
            // Opens its own connection, separate from the transaction that
            // InsertPatientCommonHandler opens afterwards.
            BrisaRexConnection iig_conn = new BrisaRexConnection(LocalDbConnectionStringBuilder);
            DatabaseManager dbMgr = iig_conn.DbMan;
            long? ret;

            try
            {
                dbMgr.OpenConnection();

                DbCommand cmd = dbMgr.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                // The stored procedure sp_GetNewPersonID returns the new id through the output
                // parameter @idout.
                cmd.CommandText = "sp_GetNewPersonID";

                cmd.Parameters.Add(dbMgr.GetParameter("@idout", DbType.Int64));
                cmd.Parameters["@idout"].Direction = ParameterDirection.Output;
                dbMgr.ExecuteNonQuery(cmd);
                ret = Convert.ToInt32(dbMgr.ParameterOutputValue(cmd, "@idout"));
            }
            catch (Exception ex)
            {
                LogException(ex);
                // Any failure is logged and reported as null, which InsertPatient turns into an
                // INSERT_FAKE_ID_FAILED error.
                ret = null;
            }
            finally
            {
                // The connection is closed whether or not the call succeeded.
                dbMgr.CloseConnection();
            }

            return ret;
        }

        /// <summary>
        /// Inserisce un paziente in locale, senza contattare X1V1
        /// </summary>
        /// <param name="patient">Paziente inseribile</param>
        public void InsertPatientLocal(X1V1Patient patient)
        {
            // Writes a local row without a remote call, logged as Ok_Sent with no exception text.
            // Sesso must be non-null, since the handler upper-cases it.
            InsertPatientCommonHandler(patient, null, PatientManager_LogTableRecordStatus.Ok_Sent.ToString());
        }

        private void InsertPatientCommonHandler(X1V1Patient patient, string partialOperation_exceptionMessage, string partialOperation_log_outcome)
        {
            // Captured before any database work and stored as both input and output time of the
            // Log row.
            DateTime operationDateTime = DateTime.Now;

            BrisaRexConnection iig_conn = new BrisaRexConnection(LocalDbConnectionStringBuilder);
            DatabaseManager dbMgr = iig_conn.DbMan;

            bool errorFlag = false;
            try
            {
                dbMgr.OpenConnection();
                // The StoricoPersona insert and the Log insert share this transaction, so either
                // both rows are stored or neither is.
                dbMgr.BeginTransaction();

                DbCommand dbCmd = dbMgr.CreateCommand();
                dbCmd.Transaction = dbMgr.Transaction;
                dbCmd.CommandType = CommandType.Text;
                // The column list and the VALUES list must stay in the same order; each named
                // value is bound below.
                dbCmd.CommandText = @"Insert into StoricoPersona " +
                    "(IdPersona,TesseraSanitaria,CodiceFiscale,Cognome,Nome,Sesso,DataNascita,DataMorte,DataImmigrazione," +
                    "CodiceInternoComuneNascita,CodiceInternoNazionalita,CodiceInternoComuneResidenza,IndirizzoResidenza," +
                    "CapResidenza,CodiceZonaSubcomResidenza,DataDecorrenzaResidenza,CodiceRegioneASLResidenza,CodiceASLResidenza,CodiceDistrettoASLAssistenza,CodiceInternoComuneDomicilio," +
                    "IndirizzoDomicilio,CapDomicilio,CodiceZonaSubcomDomicilio,CodiceMedicoMMG,CodiceRegionaleMedMmg,CognomeNomeMedMmg,CodiceFiscaleMedMmg," +
                    "DataSceltaMedMmg,CodiceRegioneASLAssistenza,CodiceASLAssistenza,DataInizioAssistenza,DataScadenzaAssistenza,DataTerminazioneAssistenza,CodiceDistrettoASLResidenza," +
                    "Telefono1,Telefono2,Telefono3,IdRegionalePersona,IDMaster," +
                    "PosizioneAssistenziale,UtenteInserimento,FonteInserimento,TimestampInserimento,UtenteUltimaModifica,FonteUltimaModifica,TimestampUltimaModifica,TimestampUltimaSincronizzX1V1)" +
                    "VALUES " +
                    "(@idPersona,@tesseraSanitaria,@codiceFiscale,@cognome,@nome,@sesso,@dataNascita,@dataMorte,@dataImmigrazione," +
                    "@codInternoComuneNascita,@codInternoNazionalita,@codInternoComuneResidenza,@indirizzoResidenza,@capResidenza,@codZonaSubcomResidenza,@dataDecorrenzaResidenza,@codRegioneASLResidenza,@codASLResidenza,@codDistrettASLAssistenza,@codInternoComuneDomicilio," +
                    "@indirizzoDomicilio,@capDomicilio,@codZonaSubcomDomicilio,@codMedicoMMG,@codRegionaleMedMmg,@cognomeNomeMedMmg,@codFiscaleMedMmg," +
                    "@dataSceltaMedMmg,@codRegioneASLAssistenza,@codASLAssistenza,@dataInizioAssistenza,@dataScadenzaAssistenza,@dataTerminazioneAssistenza,@codDistrettASLResidenza," +
                    "@telefono1,@telefono2,@telefono3,@idRegionalePersona,@idMaster," +
                    "@posizioneAssistenziale,@utenteInserimento,@fonteInserimento,@timestampInserimento,@utenteUltimaModifica,@fonteUltimaModifica,@timestampUltimaModifica,@timestampSynchro"
                    + ")";
                dbCmd.Parameters.Add(dbMgr.GetParameter("@idPersona", DbType.Int64, patient.IdPersona));
                // Tessera sanitaria and codice fiscale are stored upper-cased; null stays null and
                // does not throw.
                dbCmd.Parameters.Add(dbMgr.GetParameter("@tesseraSanitaria", DbType.String, patient.TesseraSanitaria == null ? null : patient.TesseraSanitaria.ToUpper()));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codiceFiscale", DbType.String, patient.CodiceFiscale == null ? null : patient.CodiceFiscale.ToUpper()));
                // Names, addresses and the doctor's name go through TranslateToLHAFormat, the same
                // form used for search patterns.
                dbCmd.Parameters.Add(dbMgr.GetParameter("@cognome", DbType.String, DataHelper.TranslateToLHAFormat(patient.Cognome)));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@nome", DbType.String, DataHelper.TranslateToLHAFormat(patient.Nome)));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@sesso", DbType.String, patient.Sesso.ToUpper()));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@dataNascita", DbType.DateTime, patient.DataNascita));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@dataMorte", DbType.DateTime, patient.DataDecesso));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@dataImmigrazione", DbType.DateTime, patient.DataImmigrazione));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codInternoComuneNascita", DbType.Int32, patient.CodiceInternoComuneNascita));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codInternoNazionalita", DbType.String, patient.CodiceInternoNazionalita));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codInternoComuneResidenza", DbType.Int32, patient.CodiceInternoComuneResidenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@indirizzoResidenza", DbType.String, DataHelper.TranslateToLHAFormat(patient.IndirizzoResidenza)));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@capResidenza", DbType.String, patient.CapResidenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codZonaSubcomResidenza", DbType.String, patient.CodiceZonaSubcomResidenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@dataDecorrenzaResidenza", DbType.DateTime, patient.DataDecorrenzaResidenza)); //PosizioneAsl
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codRegioneASLResidenza", DbType.Int32, patient.CodiceRegioneASLResidenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codASLResidenza", DbType.Int32, patient.CodiceASLResidenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codDistrettASLAssistenza", DbType.String, patient.CodiceDistrettoASLAssistenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codInternoComuneDomicilio", DbType.Int32, patient.CodiceInternoComuneDomicilio));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@indirizzoDomicilio", DbType.String, DataHelper.TranslateToLHAFormat(patient.IndirizzoDomicilio)));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@capDomicilio", DbType.String, patient.CapDomicilio));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codZonaSubcomDomicilio", DbType.String, patient.CodiceZonaSubcomDomicilio));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codMedicoMMG", DbType.Int32, patient.CodiceMedicoMMG));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codRegionaleMedMmg", DbType.String, patient.CodiceRegionaleMedicoMMG));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@cognomeNomeMedMmg", DbType.String, DataHelper.TranslateToLHAFormat(patient.CognomeNomeMedicoMMG)));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codFiscaleMedMmg", DbType.String, patient.CodiceFiscaleMedicoMMG == null ? null : patient.CodiceFiscaleMedicoMMG.ToUpper()));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@dataSceltaMedMmg", DbType.DateTime, patient.DataSceltaMedicoMMG));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codRegioneASLAssistenza", DbType.Int32, patient.CodiceRegioneASLAssistenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codASLAssistenza", DbType.Int32, patient.CodiceASLAssistenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@dataInizioAssistenza", DbType.DateTime, patient.DataInizioAssistenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@dataScadenzaAssistenza", DbType.DateTime, patient.DataScadenzaAssistenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@dataTerminazioneAssistenza", DbType.DateTime, patient.DataTerminazioneAssistenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@codDistrettASLResidenza", DbType.String, patient.CodiceDistrettoASLResidenza));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@telefono1", DbType.String, patient.Telefono1));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@telefono2", DbType.String, patient.Telefono2));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@telefono3", DbType.String, patient.Telefono3));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@idRegionalePersona", DbType.String, patient.IdRegionalePersona));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@idMaster", DbType.String, patient.IdMaster));
                // PosizioneAssistenziale is stored as "-" on insert whatever the patient holds;
                // the update handler can overwrite it later.
                dbCmd.Parameters.Add(dbMgr.GetParameter("@posizioneAssistenziale", DbType.String, "-"));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@utenteInserimento", DbType.String, patient.UtenteInserimento));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@fonteInserimento", DbType.String, patient.FonteInserimento));
                // The insertion and last-modification timestamps take the time of binding, not
                // operationDateTime.
                dbCmd.Parameters.Add(dbMgr.GetParameter("@timestampInserimento", DbType.DateTime, DateTime.Now));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@utenteUltimaModifica", DbType.String, patient.UtenteUltimaModifica));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@fonteUltimaModifica", DbType.String, patient.FonteUltimaModifica));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@timestampUltimaModifica", DbType.DateTime, DateTime.Now));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@timestampSynchro", DbType.DateTime, patient.TimestampUltimaSincronizzX1V1));
                dbMgr.ExecuteNonQuery(dbCmd);

                //Log su DB
                dbCmd.CommandText = "INSERT INTO Log " +
                      " (IdPersonaReference, Operation, FormattedMessage, Source,InputDateTime,OutputDateTime,ExceptionMessage,Status) " +
                       "VALUES " +
                      " (@idPersona, @Operation, @FormattedMessage, @Source,@InputDateTime,@InputDateTime, @ExceptionMessage,@Status) ";
                // The log statement reuses dbCmd, so the insert's parameters stay bound. The
                // @idPersona bound for the insert supplies IdPersonaReference, and only the
                // log-specific parameters are added.
                dbCmd.Parameters.Add(dbMgr.GetParameter("@Operation", DbType.String, PatientManager_OperationType.Insert.ToString()));
                // GatewayDLLVersion fills both FormattedMessage and Source.
                dbCmd.Parameters.Add(dbMgr.GetParameter("@FormattedMessage", DbType.String, GatewayDLLVersion));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@Source", DbType.String, GatewayDLLVersion));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@Status", DbType.String, partialOperation_log_outcome));
                // Exception text is capped at 500 characters: a 620-character message is stored as
                // its first 500, and a null or shorter one is stored unchanged.
                string consistent_exception = ((!string.IsNullOrEmpty(partialOperation_exceptionMessage)) && (partialOperation_exceptionMessage.Length > 500))
                    ? partialOperation_exceptionMessage.Substring(0, 500)
                    : partialOperation_exceptionMessage;
                dbCmd.Parameters.Add(dbMgr.GetParameter("@ExceptionMessage", DbType.String, consistent_exception));
                dbCmd.Parameters.Add(dbMgr.GetParameter("@InputDateTime", DbType.DateTime, operationDateTime));
                dbMgr.ExecuteNonQuery(dbCmd);
            }
            catch (Exception ex)
            {
                // errorFlag makes the finally block roll back; the thrown exception adds the
                // database error text to INSERT_INTERNAL_ERROR.
                errorFlag = true;

                LogException("Errore in inserimento paziente in locale", ex);

                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.INSERT_INTERNAL_ERROR + ex.Message, ex);
            }
            finally
            {
                // Commit or rollback runs after the catch has thrown, then the connection is
                // closed in every case.
                if (!errorFlag)
                {
                    dbMgr.CommitTransaction();
                }
                else
                {
                    dbMgr.RollbackTransaction();
                }

                dbMgr.CloseConnection();
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Aggiorna un paziente su X1V1 e lo storicizza in locale
        /// </summary>
        public void UpdatePatient(X1V1Patient patient)
        {
            string debugResponse = string.Empty;
            // Discards the raw HL7 response text, as the public insert does.
            UpdatePatient(patient, out debugResponse);
        }

        /// <summary>
        /// Aggiorna un paziente su X1V1 e lo storicizza in locale
        /// </summary>
        internal void UpdatePatient(X1V1Patient patient, out string debugResponse)
        {
            #region Check Variabili - Lato X1V1
            // As for insert, the user and source check applies only when a local copy will be
            // written.
            if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only)
            {
                if ((string.IsNullOrEmpty(ModifyUser)) || (string.IsNullOrEmpty(ModifySource)))
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "No Modify User and/or Modify Source defined!");
                }
            }

            // Only the last-modification fields are stamped on update; creation fields are left as
            // the caller set them.
            patient.UtenteUltimaModifica = ModifyUser;
            patient.FonteUltimaModifica = ModifySource;
            #endregion

            #region Variabili di supporto
            debugResponse = string.Empty;
            string requestPayload = string.Empty;

            string nonFatalError_exceptionMessage = null;
            string nonFatalError_log_outcome = null;
            bool sendToLocal = false;
            #endregion

            #region Check Variabili - Lato Locale
            // Same rule as for insert: any strategy other than X1V1Only needs a local connection
            // string.
            if (CurrentAccessStrategy != PatientManager_AccessStrategy.X1V1Only)
            {
                if (string.IsNullOrEmpty(LocalDbConnectionString))
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "No local connection string defined!");
                }
                sendToLocal = true;
            }
            #endregion

            // Update requires IdPersona; this is checked after the strategy checks and before any
            // remote call.
            if (patient.IdPersona == null)
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, BrisaRexLangResources.UPDATE_INSUFF_DATA);
            }

            const string URL_EXT = "/ConsultazioneAnagrafeWeb/X1V1IIAService"; //IIA changerequest30-31iun

            try
            {
                // Top is 0, as for insert.
                requestPayload = Hl7Helper.CreateHl7Message(PatientManager_OperationType.Update, GatewayDLLVersion, IiaActorCode, AslSenderCode, patient, 0);
                string originalMessage = SoapHelper.CreateSoapMessage(PatientManager_OperationType.Update, URL_EXT, requestPayload, UseSecurityFlag, IiaActorCode, WebServiceEndpoint.Version, false);
                originalMessage = HandleSecurity(originalMessage);

                Exception X1V1Exception = null;
                try
                {
                    string responseMessage = SendSoapMessage(originalMessage,
                        URL_EXT,
                        WebServiceEndpoint,
                        SecurityToken);

                    string xmlMessageBodyRisposta = SoapHelper.GetHl7Response(responseMessage, PatientManager_OperationType.Update);

                    debugResponse = xmlMessageBodyRisposta;

                    Hl7Helper hl7Helper = new Hl7Helper(LocalDbConnectionStringBuilder, this);
                    string operationResult;
                    bool isOk;

                    #region Analisi Ack Response
                    hl7Helper.GetACKResponse(xmlMessageBodyRisposta, out operationResult, out isOk);
                    //Operazione andata a male, eccezione lanciata con IIA che mantiene il messaggio di risposta
                    if (!string.IsNullOrEmpty(operationResult))
                    {
                        //Tentativo di decodifica del codice di errore in qualcosa di meglio del semplice codice
                        if (operationResult.Contains("AA"))
                        {
                            // Takes up to four characters after the first "AA". Example: "XAA03"
                            // gives start 3 and length min(4, 5-1-2) = 2, so "03", which converts
                            // to 3.
                            string supposedCode = operationResult.Substring(operationResult.IndexOf("AA") + 2, Math.Min(4, operationResult.Length - operationResult.IndexOf("AA") - 2)).Trim();
                            try
                            {
                                // Known codes 1 to 13 become readable text. Any other number
                                // clears supposedCode so the original result is kept, and a
                                // non-numeric fragment throws, is ignored by the empty catch, and
                                // also keeps the original.
                                switch (Convert.ToInt32(supposedCode))
                                {
                                    case 1: { supposedCode = "Decesso paziente"; break; }
                                    case 2: { supposedCode = "Variata l'anagrafica del paziente"; break; }
                                    case 3: { supposedCode = "Codice fiscale del paziente corretto"; break; }
                                    case 4: { supposedCode = "Tessera sanitaria del paziente corretta"; break; }
                                    case 5: { supposedCode = "Cittadinanza del paziente variata"; break; }
                                    case 6: { supposedCode = "Residenza del paziente variata"; break; }
                                    case 7: { supposedCode = "Domicilio temporaneo del paziente variato"; break; }
                                    case 8: { supposedCode = "Medico di base (MMG), odierna scelta o revoca"; break; }
                                    case 9: { supposedCode = "Interruzione dell'assistenza territoriale"; break; }
                                    case 10: { supposedCode = "Differimento di inizio dell'assistenza territoriale"; break; }
                                    case 11: { supposedCode = "Attivazione dell'assistenza territoriale"; break; }
                                    case 12: { supposedCode = "Reintegro dell'assistenza territoriale"; break; }
                                    case 13: { supposedCode = "Assistiti 2012"; break; }
                                    default: { supposedCode = string.Empty; break; }
                                }
                                operationResult = string.IsNullOrEmpty(supposedCode) ? operationResult : supposedCode;
                            }
                            catch { }
                        }

                        //Addizione localizzata, replicata anche su wsdl
                        if (sendToLocal)
                        {
                            sendToLocal = false;
                            operationResult = operationResult + ".";
                        }

                        // As in insert, clearing sendToLocal makes the catch below rethrow, so a
                        // reported problem never reaches the local table.
                        throw new BrisaRexException(
                            isOk ? ExceptionLevel.Warning : ExceptionLevel.Error,
                            ExceptionOrigin.X1V1,
                            isOk ? "Operazione eseguita con segnalazioni da X1V1" : "ErrorCode: " + operationResult);
                    }
                    #endregion

                    nonFatalError_log_outcome = PatientManager_LogTableRecordStatus.Ok_Sent.ToString();
                    nonFatalError_exceptionMessage = null;
                }
                catch (Exception ex)
                {
                    //Caricamento in locale richiesto
                    if ((CurrentAccessStrategy == PatientManager_AccessStrategy.LocalDatabaseThenX1V1) && (sendToLocal))
                    {
                        X1V1Exception = ex;
                        nonFatalError_log_outcome = PatientManager_LogTableRecordStatus.Error_Connection.ToString();
                        nonFatalError_exceptionMessage = ex.ToString();
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    LogMessage(String.Format("GatewayClientUrlExt: {0} - GatewayWebServiceEndpoint: {1} - GatewayWebServiceEndpointVersion: {2} - ", URL_EXT, WebServiceEndpoint.Url, WebServiceEndpoint.Version), LoggingLevel.Trace);
                }

                //Entra in Locale se 
                if (sendToLocal)
                {
                    // Runs after a remote success under Default or LocalDatabaseThenX1V1, and
                    // after a failed call under LocalDatabaseThenX1V1; the Log status tells the
                    // two apart.
                    UpdatePatientCommonHandler(patient, nonFatalError_exceptionMessage, nonFatalError_log_outcome);
                    if (X1V1Exception != null)
                    {
                        // The local row is updated but the remote state is unknown, so this is
                        // reported as a Warning.
                        throw new BrisaRexException(
                                ExceptionLevel.Warning,
                                ExceptionOrigin.Internal,
                                BrisaRexLangResources.UPDATE_UNKNOWN_RESULT,
                                X1V1Exception);
                    }
                }

            }
            catch (BrisaRexException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                            BrisaRexLangResources.UPDATE_INTERNAL_ERROR +
                            " - " +
                            BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED,
                            ex);
            }
        }

        /// <summary>
        /// Aggiorna un paziente in locale, senza contattare X1V1
        /// </summary>
        /// <param name="patient">Paziente aggiornabile</param>
        public void UpdatePatientLocal(X1V1Patient patient)
        {
            // Local-only update, logged as Ok_Sent with no exception text.
            UpdatePatientCommonHandler(patient, null, PatientManager_LogTableRecordStatus.Ok_Sent.ToString());
        }

        /// <summary>
        /// Builds an UPDATE only from the fields the patient carries. Empty strings, null or
        /// non-positive codes and MinValue dates leave their columns as they are, so this path
        /// cannot clear a column. A Log row is then built from the updated row in the same
        /// transaction.
        /// </summary>
        private void UpdatePatientCommonHandler(X1V1Patient patient, string partialOperation_exceptionMessage, string partialOperation_log_outcome)
        {
            DateTime operationDateTime = DateTime.Now;

            #region Connessione
            BrisaRexConnection iig_conn = new BrisaRexConnection(LocalDbConnectionStringBuilder);
            DatabaseManager dbMgr = iig_conn.DbMan;

            bool errorFlag = false;
            #endregion
            try
            {
                dbMgr.OpenConnection();
                dbMgr.BeginTransaction();

                #region IMPLEMENTAZIONE NEW-PATIENT
                DbCommand dbCmd = dbMgr.CreateCommand();
                // A separate log command, since it needs only the identifier used in the WHERE
                // clause plus the log fields.
                DbCommand log_dbCmd = dbMgr.CreateCommand();
                dbCmd.Transaction = dbMgr.Transaction;
                dbCmd.CommandType = CommandType.Text;
                dbCmd.CommandText = "UPDATE StoricoPersona SET ";

                // One timestamp serves both the row update and the Log row's output time.
                DateTime myNow = DateTime.Now; //adeguamento orario dir. intera
                string clausolaWhere = string.Empty;

                // Identifier priority for the WHERE clause is IdPersona, then IdMaster, then
                // TesseraSanitaria; a lower-priority identifier present alongside becomes a SET
                // assignment. Example: IdPersona 5 with IdMaster M1 gives SET
                // IdMaster=@idMaster,... WHERE IdPersona=@idPersona.
                if (patient.IdPersona != null)
                {
                    clausolaWhere = " WHERE IdPersona=@idPersona";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@idPersona", DbType.Int64, patient.IdPersona));
                    log_dbCmd.Parameters.Add(dbMgr.GetParameter("@idPersona", DbType.Int64, patient.IdPersona));
                }
                if (!string.IsNullOrEmpty(patient.IdMaster))
                {
                    if (string.IsNullOrEmpty(clausolaWhere))
                    {
                        clausolaWhere = " WHERE IdMaster=@idMaster";
                        log_dbCmd.Parameters.Add(dbMgr.GetParameter("@idMaster", DbType.String, patient.IdMaster));
                    }
                    else
                    {
                        dbCmd.CommandText += "IdMaster=@idMaster,";
                    }
                    // Bound in both cases, as the WHERE value or as the new value.
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@idMaster", DbType.String, patient.IdMaster));
                }
                if (!string.IsNullOrEmpty(patient.TesseraSanitaria))
                {
                    if (string.IsNullOrEmpty(clausolaWhere))
                    {
                        clausolaWhere = " WHERE TesseraSanitaria=@tesseraSanitaria";
                        log_dbCmd.Parameters.Add(dbMgr.GetParameter("@tesseraSanitaria", DbType.String, patient.TesseraSanitaria.ToUpper()));
                    }
                    else
                    {
                        dbCmd.CommandText += "TesseraSanitaria=@tesseraSanitaria,";
                    }
                    // Upper-cased in both roles, matching how insert stores it.
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@tesseraSanitaria", DbType.String, patient.TesseraSanitaria.ToUpper()));
                }


                if (!string.IsNullOrEmpty(patient.Nome))
                {
                    dbCmd.CommandText += "Nome=@nome,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@nome", DbType.String, DataHelper.TranslateToLHAFormat(patient.Nome)));
                }

                if (!string.IsNullOrEmpty(patient.Cognome))
                {
                    dbCmd.CommandText += "Cognome=@cognome,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@cognome", DbType.String, DataHelper.TranslateToLHAFormat(patient.Cognome)));
                }

                if (!string.IsNullOrEmpty(patient.Sesso))
                {
                    dbCmd.CommandText += "Sesso=@sesso,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@sesso", DbType.String, patient.Sesso.ToUpper()));
                }

                // A MinValue birth date means absent and leaves the column unchanged.
                if (patient.DataNascita > DateTime.MinValue)
                {
                    dbCmd.CommandText += "DataNascita=@dataNascita,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@dataNascita", DbType.DateTime, patient.DataNascita));
                }

                if (patient.CodiceInternoComuneNascita != null)
                {
                    dbCmd.CommandText += "CodiceInternoComuneNascita=@codInternoComuneNascita,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codInternoComuneNascita", DbType.Int32, patient.CodiceInternoComuneNascita));
                }

                if (!string.IsNullOrEmpty(patient.IdRegionalePersona))
                {
                    dbCmd.CommandText += "IdRegionalePersona=@idRegionalePersona,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@idRegionalePersona", DbType.String, patient.IdRegionalePersona));
                }

                if (!string.IsNullOrEmpty(patient.CodiceFiscale))
                {
                    dbCmd.CommandText += "CodiceFiscale=@codiceFiscale,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codiceFiscale", DbType.String, patient.CodiceFiscale.ToUpper()));
                }

                // Lifted comparisons: a null region or ASL code makes the test false, so both
                // columns are set together or not at all.
                if ((patient.CodiceRegioneASLAssistenza > 0) && (patient.CodiceASLAssistenza > 0))
                {
                    dbCmd.CommandText += "CodiceRegioneASLAssistenza=@codRegioneASLAssistenza,";
                    dbCmd.CommandText += "CodiceASLAssistenza=@codASLAssistenza,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codRegioneASLAssistenza", DbType.String, patient.CodiceRegioneASLAssistenza));
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codASLAssistenza", DbType.Int32, patient.CodiceASLAssistenza));
                }

                if ((patient.CodiceRegioneASLResidenza > 0) && (patient.CodiceASLResidenza > 0))
                {
                    dbCmd.CommandText += "CodiceRegioneASLResidenza=@codRegioneASLResidenza,";
                    dbCmd.CommandText += "CodiceASLResidenza=@codASLResidenza,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codRegioneASLResidenza", DbType.String, patient.CodiceRegioneASLResidenza));
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codASLResidenza", DbType.Int32, patient.CodiceASLResidenza));
                }

                // A null or non-positive code leaves the residence comune unchanged.
                if (patient.CodiceInternoComuneResidenza > 0)
                {
                    dbCmd.CommandText += "CodiceInternoComuneResidenza=@codInternoComuneResidenza,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codInternoComuneResidenza", DbType.String, patient.CodiceInternoComuneResidenza));
                }

                if (!string.IsNullOrEmpty(patient.IndirizzoResidenza))
                {
                    dbCmd.CommandText += "IndirizzoResidenza=@indirizzoResidenza,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@indirizzoResidenza", DbType.String, DataHelper.TranslateToLHAFormat(patient.IndirizzoResidenza)));
                }

                if (!string.IsNullOrEmpty(patient.CapResidenza))
                {
                    dbCmd.CommandText += "CapResidenza=@capResidenza,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@capResidenza", DbType.String, patient.CapResidenza));
                }

                if (patient.CodiceInternoComuneDomicilio > 0)
                {
                    dbCmd.CommandText += "CodiceInternoComuneDomicilio=@codInternoComuneDomicilio,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codInternoComuneDomicilio", DbType.String, patient.CodiceInternoComuneDomicilio));
                }

                if (!string.IsNullOrEmpty(patient.IndirizzoDomicilio))
                {
                    dbCmd.CommandText += "IndirizzoDomicilio=@indirizzoDomicilio,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@indirizzoDomicilio", DbType.String, DataHelper.TranslateToLHAFormat(patient.IndirizzoDomicilio)));
                }

                if (!string.IsNullOrEmpty(patient.CapDomicilio))
                {
                    dbCmd.CommandText += "CapDomicilio=@capDomicilio,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@capDomicilio", DbType.String, patient.CapDomicilio));
                }

                if (!string.IsNullOrEmpty(patient.Telefono1))
                {
                    dbCmd.CommandText += "Telefono1=@telefono1,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@telefono1", DbType.String, patient.Telefono1));
                }

                if (!string.IsNullOrEmpty(patient.Telefono2))
                {
                    dbCmd.CommandText += "Telefono2=@telefono2,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@telefono2", DbType.String, patient.Telefono2));
                }

                if (!string.IsNullOrEmpty(patient.Telefono3))
                {
                    dbCmd.CommandText += "Telefono3=@telefono3,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@telefono3", DbType.String, patient.Telefono3));
                }

                if (!string.IsNullOrEmpty(patient.CodiceInternoNazionalita))
                {
                    dbCmd.CommandText += "CodiceInternoNazionalita=@codInternoNazionalita,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codInternoNazionalita", DbType.String, patient.CodiceInternoNazionalita));
                }

                if (!string.IsNullOrEmpty(patient.CodiceFiscaleMedicoMMG))
                {
                    dbCmd.CommandText += "CodiceFiscaleMedMmg=@codFiscaleMedMmg,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codFiscaleMedMmg", DbType.String, patient.CodiceFiscaleMedicoMMG.ToUpper()));
                }

                if (!string.IsNullOrEmpty(patient.CognomeNomeMedicoMMG))
                {
                    dbCmd.CommandText += "CognomeNomeMedMmg=@cognomeNomeMedMmg,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@cognomeNomeMedMmg", DbType.String, DataHelper.TranslateToLHAFormat(patient.CognomeNomeMedicoMMG)));
                }

                if (patient.CodiceMedicoMMG > 0)
                {
                    dbCmd.CommandText += "CodiceMedicoMMG=@codMedicoMMG,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@codMedicoMMG", DbType.String, patient.CodiceMedicoMMG));
                }

                if (patient.DataSceltaMedicoMMG > DateTime.MinValue)
                {
                    dbCmd.CommandText += "DataSceltaMedMmg=@dataSceltaMedMmg,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@dataSceltaMedMmg", DbType.DateTime, patient.DataSceltaMedicoMMG));
                }

                if (!string.IsNullOrEmpty(patient.PosizioneAssistenziale))
                {
                    dbCmd.CommandText += "posizioneAssistenziale=@posizioneAssistenziale,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@posizioneAssistenziale", DbType.String, patient.PosizioneAssistenziale));
                }

                // These are set from ModifyUser and ModifySource by UpdatePatient, or to the
                // reserved name by synchronization.
                if (!string.IsNullOrEmpty(patient.UtenteUltimaModifica))
                {
                    dbCmd.CommandText += "UtenteUltimaModifica=@utenteUltimaModifica,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@utenteUltimaModifica", DbType.String, patient.UtenteUltimaModifica));
                }

                if (!string.IsNullOrEmpty(patient.FonteUltimaModifica))
                {
                    dbCmd.CommandText += "FonteUltimaModifica=@fonteUltimaModifica,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@fonteUltimaModifica", DbType.String, patient.FonteUltimaModifica));
                }

                // Set on every call, so the SET list is never empty even when the patient carries
                // nothing else.
                dbCmd.CommandText += "TimestampUltimaModifica=@timestampUltimaModifica,";
                dbCmd.Parameters.Add(dbMgr.GetParameter("@timestampUltimaModifica", DbType.DateTime, myNow));

                if (patient.TimestampUltimaSincronizzX1V1 != null)
                {
                    dbCmd.CommandText += "TimestampUltimaSincronizzX1V1=@timestampSynchro,";
                    dbCmd.Parameters.Add(dbMgr.GetParameter("@timestampSynchro", DbType.DateTime, patient.TimestampUltimaSincronizzX1V1));
                }

                //Treat query bug safely
                dbCmd.CommandText = dbCmd.CommandText.TrimEnd(' ', ',');
                // With no identifier the update is refused inside the try, so the catch below
                // wraps the error and the transaction rolls back.
                if (string.IsNullOrEmpty(clausolaWhere))
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "No patient identifier defined for the local update!");
                dbCmd.CommandText += clausolaWhere;

                dbMgr.ExecuteNonQuery(dbCmd);
                #endregion

                #region IMPLEMENTAZIONE LOG
                DateTime executeTimestamp = myNow; //ottimizzazione da prestazioni, non è necessario separarlo dal precedente

                //Log su DB, con gli identificativi del paziente letti dallo storico
                log_dbCmd.Transaction = dbMgr.Transaction;
                log_dbCmd.CommandType = CommandType.Text;
                // INSERT ... SELECT copies the identifiers from the row just updated, so the Log
                // holds its current IdRegionalePersona and IDMaster. A WHERE clause that matches
                // no row writes no Log row, and several matches write several.
                log_dbCmd.CommandText = "INSERT INTO Log " +
                      " (IdPersonaReference,IDRegionalePersonaReference,IDMasterReference, Operation, FormattedMessage, Source,InputDateTime,OutputDateTime,ExceptionMessage,Status) " +
                      " SELECT IdPersona,IDRegionalePersona,IDMaster," +
                      " @Operation, @FormattedMessage, @Source,@InputDateTime,@OutputDateTime, @ExceptionMessage,@Status FROM StoricoPersona " + clausolaWhere;

                log_dbCmd.Parameters.Add(dbMgr.GetParameter("@Operation", DbType.String, PatientManager_OperationType.Update.ToString()));
                log_dbCmd.Parameters.Add(dbMgr.GetParameter("@FormattedMessage", DbType.String, GatewayDLLVersion));
                log_dbCmd.Parameters.Add(dbMgr.GetParameter("@Source", DbType.String, GatewayDLLVersion));
                // Status comes from the caller: Ok_Sent, or Error_Connection after a failed remote
                // call.
                log_dbCmd.Parameters.Add(dbMgr.GetParameter("@Status", DbType.String, partialOperation_log_outcome));
                // Same 500-character cap as on insert.
                string consistent_exception = ((!string.IsNullOrEmpty(partialOperation_exceptionMessage)) && (partialOperation_exceptionMessage.Length > 500))
                    ? partialOperation_exceptionMessage.Substring(0, 500)
                    : partialOperation_exceptionMessage;
                log_dbCmd.Parameters.Add(dbMgr.GetParameter("@ExceptionMessage", DbType.String, consistent_exception));
                log_dbCmd.Parameters.Add(dbMgr.GetParameter("@InputDateTime", DbType.DateTime, operationDateTime));
                log_dbCmd.Parameters.Add(dbMgr.GetParameter("@OutputDateTime", DbType.DateTime, executeTimestamp));

                dbMgr.ExecuteNonQuery(log_dbCmd);
                #endregion
            }
            catch (Exception ex)
            {
                // errorFlag makes the finally block roll back both the update and the log insert.
                errorFlag = true;

                LogException("Errore in aggiornamento paziente in locale", ex);

                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.UPDATE_INTERNAL_ERROR + ex.Message, ex);
            }
            finally
            {
                if (!errorFlag)
                {
                    // Both statements are committed together, then the connection is closed in
                    // every case.
                    dbMgr.CommitTransaction();
                }
                else
                {
                    dbMgr.RollbackTransaction();
                }

                dbMgr.CloseConnection();
            }
        }

        #endregion

        #endregion
    }
}
