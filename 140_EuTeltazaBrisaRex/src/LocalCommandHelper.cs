/*
 * Runs patient searches against a local database reached through OLE DB and converts the rows
 * between DataTable and patient-list form. A search starts at one of the ExecuteLocalCommand
 * overloads. The first builds a SELECT over ASSIST (left-joined to MEDICO) from the filled fields
 * of a patient, escaping text filters. The second takes a ready query. Both pass the text to the
 * string overload of GetPatientSearchCommand, which rewrites TOP and JOIN syntax for the provider
 * named in the shared connection-string builder, then runs the query, logs it and returns a
 * DataTable that FromDataRowsToX1V1PatientList turns into patients. The static FillData helpers
 * and FromX1V1PatientListToDataTable map other rows and the reverse direction with the same
 * DataHelper conversions.
 */
using System;
using System.Text;
using Eu.Teltaza.BrisaRex;
using Eu.Teltaza.BrisaRex.Resources;


using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Holds the connection-string builder and logger given at construction; every query opens its
    /// own OleDbConnection from that builder, so no connection is kept between calls.
    /// </summary>
    internal class LocalCommandHelper
    {
        /// <summary>
        /// Supplies both the connection string and the "Provider" value that decides the
        /// Access-specific date and TOP handling; when it is null both ExecuteLocalCommand
        /// overloads return null without touching a database.
        /// </summary>
        DbConnectionStringBuilder _localDbConnectionStringBuilder;
        /// <summary>
        /// Istanza della connessione al database
        /// </summary>
        BrisaRexConnection _localConnection;
        /// <summary>
        /// Oggetto di log
        /// </summary>
        LoggableClass _log;

        /// <summary>
        /// Restituisce l'eventuale connessione locale in uso
        /// </summary>
        public BrisaRexConnection LocalConnection
        {
            get
            {
                return _localConnection;
            }
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        public LocalCommandHelper(DbConnectionStringBuilder localDbConnectionStringBuilder, LoggableClass log)
        {
            // Neither argument is checked here. The logger is dereferenced in the finally block of
            // every query that gets past the builder null check, so it must be non-null whenever a
            // builder is supplied.
            _localDbConnectionStringBuilder = localDbConnectionStringBuilder;
            _log = log;
        }

        /// <summary>
        /// Esegue la query di ricerca in base ai parametri
        /// </summary>
        /// <param name="maxResults">numero massimo di risultati da restituire</param>
        /// <returns>Lista dei pazienti con i risultati della query</returns>
        public X1V1PatientList ExecuteLocalCommand(PatientManager_OperationType operationType, X1V1Patient patient, int maxResults)
        {
            // A null builder means no local database is configured, and callers receive null
            // rather than an empty list.
            if (_localDbConnectionStringBuilder == null) return null;

            DataTable dtRes;
            // Every operation type, Get included, falls through to the same search; the Get label
            // exists only to share the Search body.
            switch (operationType)
            {
                case PatientManager_OperationType.Get:
                    //Non necessario
                case PatientManager_OperationType.Search:
                default:

                    dtRes = this.GetPatientSearchCommand(patient, maxResults);
                    break;
            }

            // A null DataTable passes through as a null list, so callers must tell "not
            // configured" (null) apart from "no match" (empty list).
            return FromDataRowsToX1V1PatientList(dtRes);
        }

        /// <summary>
        /// Esegue la query arbitraria passata per parametro
        /// </summary>
        /// <param name="command">query da eseguire</param>
        /// <returns>Lista dei pazienti con i risultati della query</returns>
        public X1V1PatientList ExecuteLocalCommand(PatientManager_OperationType operationType, string command)
        {
            // Same null contract as the structured overload, but here the caller owns the whole
            // SQL text, which must contain a TOP n clause or the string overload of
            // GetPatientSearchCommand throws.
            if (_localDbConnectionStringBuilder == null) return null;

            DataTable dtRes;
            switch (operationType)
            {
                case PatientManager_OperationType.Get:
                    //Non necessario
                case PatientManager_OperationType.Search:
                default:

                    // The query goes straight to the rewriting and execution step with no filter
                    // check, unlike the structured overload.
                    dtRes = this.GetPatientSearchCommand(command);
                    break;
            }

            return FromDataRowsToX1V1PatientList(dtRes);
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside its SQL string literal, e.g. O'Neil
        /// becomes O''Neil; null stays null and the empty string stays empty.
        /// </summary>
        static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        DataTable GetPatientSearchCommand(X1V1Patient patient, int maxResults)
        {
            // Refuses a search unless it has at least one identifying criterion: IdPersona,
            // IdMaster, IdRegionalePersona, surname together with first name, TesseraSanitaria,
            // CodiceFiscale, CodiceSTP or CodiceTEAM. A surname alone with nothing else therefore
            // raises the INSUFF_SEARCH_FILTER error, while sex or birth date only narrow a search
            // that already qualifies.
            try
            {
                // se non viene specificato almeno un criterio di ricerca (cognome e nome, codice fiscale, tessera sanitaria)
                if (!patient.IdPersona.HasValue
                    && String.IsNullOrEmpty(patient.IdMaster)
                    && String.IsNullOrEmpty(patient.IdRegionalePersona)
                    && ((String.IsNullOrEmpty(patient.Cognome)
                        || String.IsNullOrEmpty(patient.Nome))
                    && String.IsNullOrEmpty(patient.TesseraSanitaria)
                    && String.IsNullOrEmpty(patient.CodiceFiscale)
                    && String.IsNullOrEmpty(patient.CodiceSTP)
                    && String.IsNullOrEmpty(patient.CodiceTEAM)))
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, BrisaRexLangResources.INSUFF_SEARCH_FILTER);

                // The SELECT gives each ASSIST column an alias that is exactly the name
                // FromDataRowsToX1V1PatientList reads back, so renaming one side breaks the
                // mapping. COD_DIS_ASL_UTBR is the constant 0 and ID_MASTER the empty string. The
                // trailing WHERE (1 = 1) lets every filter below be appended as " AND ..." whether
                // or not it is the first. maxResults fills the TOP value, e.g. 50 gives "SELECT
                // TOP 50 ASS_ID ID, ...".
                StringBuilder sb = new StringBuilder();

                //Select
                 sb.AppendFormat("SELECT TOP {0} " +
                            "ASS_ID ID, " +
                            "ASS_EPI_ASSISTITO POSIZIONE_ASSISTENZIALE, " +
                            "ASS_SKA TESSERA_SANITARIA, " +
                            "ASS_CODFIS COD_FISC, " +
                            "ASS_COGNOME COGNOME, " +
                            "ASS_NOME NOME, " +
                            "ASS_SEXCOD SESSO, " +
                            "ASS_DATNAS DATA_NASCITA, " +
                            "ASS_DATDEC DATA_DECESSO, " +
                            "ASS_DATPRW DATA_IMMIGRAZIONE, " +
                            "ASS_LUO_NAS COMUNE_NASCITA, " +
                            "ASS_STA_CNZ_LCE CITTADINANZA, " +
                            "ASS_LUO_RES COMUNE_RESIDENZA, " +
                            "ASS_VIARES INDIRIZZO_RESIDENZA, " +
                            "ASS_CAPRES CAP_RESIDENZA, " +
                            "ASS_COD_ZNA_RES COD_ZONA_RESIDENZA, " +
                            "ASS_DATDEC_RES DATA_DECORRENZA_RESIDENZA, " +
                            "ASS_CENCOSASL_RES COD_REG_ASL_RESIDENZA, " +
                            "ASS_CODASL_RES COD_ASL_RESIDENZA, " +
                            "ASS_USL_RES COD_DISTRETTO_RESIDENZA, " +
                            "ASS_LUO_DOM COMUNE_DOMICILIO, " +
                            "ASS_VIADOM INDIRIZZO_DOMICILIO, " +
                            "ASS_CAPDOM CAP_DOMICILIO, " +
                            "ASS_COD_ZNA_RFR COD_ZONA_DOMICILIO, " +
                            "ASS_COD_REG_MMG COD_MMG, " +
                            "ASS_COD_RGN_MMG COD_REG_MMG, " +
                            "CONCAT(M.MED_CGNM_NME, '') MMG, " +
                            "ASS_COD_FIS_MMG COD_FIS_MMG, " +
                            "ASS_DATSCKMED DATA_SCELTA_MMG, " +
                            "ASS_CENCOSASL_ASS COD_REG_ASL_ASSISTENZA, " +
                            "ASS_CODASL_ASS COD_ASL_ASSISTENZA, " +
                            "ASS_DATINZASL DATA_INIZIO_ASSISTENZA, " +
                            "ASS_DATSCDASL DATA_SCADENZA_ASSISTENZA, " +
                            "ASS_DATESCASL DATA_TERMINAZIONE_ASSISTENZA, " +
                            "0 COD_DIS_ASL_UTBR, " +
                            "ASS_TELEF1 TELEFONO1, " +
                            "ASS_TELEF2 TELEFONO2, " +
                            "ASS_TELEF3 TELEFONO3, " +
                            "ASS_CHIRGLASS ID_REGIONALE_PERSONA, " +
                            "'' ID_MASTER, " +
                            "ASS_USERINS UTENTE_INSERIMENTO, " +
                            "ASS_CODAPPFNT FONTE_INSERIMENTO, " +
                            "ASS_DATAORAINS TIMESTAMP_INSERIMENTO, " +
                            "ASS_USERMOD UTENTE_ULTIMA_MODIFICA, " +
                            "ASS_CODAPPFMO FONTE_ULTIMA_MODIFICA," +
                            "ASS_DATAORAMOD TIMESTAMP_ULTIMA_MODIFICA " +
                            "FROM ASSIST A " +
                            "LEFT JOIN MEDICO M ON M.MED_ID = A.ASS_COD_REG_MMG " +
                            "WHERE (1 = 1)", maxResults);

                //Clausola WHERE
                if (patient.IdPersona.HasValue) sb.AppendFormat(" AND ASS_ID = {0}", patient.IdPersona);
                if (!String.IsNullOrEmpty(patient.IdMaster)) sb.AppendFormat(" AND '' = '{0}'", EscapeSqlLiteral(patient.IdMaster));
                // Each text filter is an exact equality match on an escaped literal; filters
                // combine with AND, so every filled field must match the same row.
                if (!String.IsNullOrEmpty(patient.IdRegionalePersona)) sb.AppendFormat(" AND ASS_CHIRGLASS = '{0}'", EscapeSqlLiteral(patient.IdRegionalePersona));
                if (!String.IsNullOrEmpty(patient.Cognome)) sb.AppendFormat(" AND ASS_COGNOME = '{0}'", EscapeSqlLiteral(patient.Cognome));
                if (!String.IsNullOrEmpty(patient.Nome)) sb.AppendFormat(" AND ASS_NOME = '{0}'", EscapeSqlLiteral(patient.Nome));
                if (!String.IsNullOrEmpty(patient.Sesso)) sb.AppendFormat(" AND ASS_SEXCOD = '{0}'", EscapeSqlLiteral(patient.Sesso));
                // Only the date part of DataNascita is compared, written as midnight. The provider
                // name from the builder picks the literal form, compared case-insensitively: for 7
                // March 1980 Access providers get #1980-3-7 00:00:00#, any other provider gets
                // '1980-3-7 00:00:00'. Month and day are not zero-padded.
                if (patient.DataNascita != null)
                {
                    string dataNascita;
                    object provider;
                    // TryGetValue leaves provider null when the key is absent, and
                    // Convert.ToString then yields an empty string, so such a connection takes the
                    // quoted-string date branch.
                    _localDbConnectionStringBuilder.TryGetValue("Provider", out provider);
                    string providerName = Convert.ToString(provider);
                    if (String.Compare(providerName, "microsoft.ACE.OLEDB.12.0", true) == 0
                            || String.Compare(providerName, "microsoft.Jet.OLEDB.4.0", true) == 0)
                        //Microsoft Access accetta solo la scrittura americana della data e quindi anno-mese-giorno
                        dataNascita = String.Format(@"#{0}-{1}-{2} 00:00:00#", patient.DataNascita.Value.Year, patient.DataNascita.Value.Month, patient.DataNascita.Value.Day);
                    else
                        dataNascita = String.Format("'{0}-{1}-{2} 00:00:00'", patient.DataNascita.Value.Year, patient.DataNascita.Value.Month, patient.DataNascita.Value.Day);

                    // The date literal is already delimited by the branch above, so it is appended
                    // without extra quotes.
                    sb.AppendFormat(" AND ASS_DATNAS = {0}", dataNascita);
                }

                if (!string.IsNullOrEmpty(patient.TesseraSanitaria)) sb.AppendFormat(" AND ASS_SKA = '{0}'", EscapeSqlLiteral(patient.TesseraSanitaria));
                if (!string.IsNullOrEmpty(patient.CodiceFiscale)) sb.AppendFormat(" AND ASS_CODFIS = '{0}'", EscapeSqlLiteral(patient.CodiceFiscale));
                // The birth-place code is numeric and is appended without quotes or escaping.
                if (patient.CodiceInternoComuneNascita != null) sb.AppendFormat(" AND ASS_LUO_NAS = {0}", patient.CodiceInternoComuneNascita);
                // CodiceSTP is matched against ASS_CHIRGLREL and, on the next line, CodiceTEAM
                // against ASS_CHIRGLAUX, although the SELECT returns neither column.
                if (!string.IsNullOrEmpty(patient.CodiceSTP)) sb.AppendFormat(" AND ASS_CHIRGLREL = '{0}'", EscapeSqlLiteral(patient.CodiceSTP));
                if (!string.IsNullOrEmpty(patient.CodiceTEAM)) sb.AppendFormat(" AND ASS_CHIRGLAUX = '{0}'", EscapeSqlLiteral(patient.CodiceTEAM));

                // Hands the finished text to the string overload, which applies the same provider
                // rewriting as for caller-supplied queries and may remove the TOP clause on
                // Access.
                return GetPatientSearchCommand(sb.ToString());
            }
            catch (BrisaRexException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure while building the query, such as a null patient, is wrapped
                // as an internal BrisaRexException that keeps the original as inner exception.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore in PatientManager::GetSearchCommand", ex);
            }
        }

        /// <summary>
        /// Rewrites the query for the connected provider, runs it and returns all rows in a new
        /// DataTable; every failure comes out as a BrisaRexException and the command is traced
        /// whether or not it succeeded.
        /// </summary>
        DataTable GetPatientSearchCommand(string localSearchCommand)
        {
            // The same null guard as the public overloads, so a direct call with no builder also
            // yields null.
            if (_localDbConnectionStringBuilder == null) return null;

            // Stays empty until the final command text is known, so errors raised during rewriting
            // or opening report and log an empty executed command.
            string retCommand = string.Empty;
            DataTable retTable = null;
            try
            {

                //la query di ricerca "Top ### <FIELD_LIST> FROM " è sempre compilata con delle Join aventi sintassi con dialetto Jet SQL
                Regex r = new Regex(@"(top\s*\d+\s*fields[.]*|top\s*\d+\s*)from\s*", RegexOptions.IgnoreCase);
                // The first pattern only matches when TOP n is followed directly by FROM
                // (optionally with "fields"), e.g. "SELECT TOP 5 FROM X" becomes "SELECT from X".
                // The query built from a patient has a field list after TOP, so it does not match
                // and goes to the else branch.
                Match m = r.Match(localSearchCommand);
                if (m.Success)
                {
                    localSearchCommand = localSearchCommand.Replace(m.Value, "from ");
                    localSearchCommand = localSearchCommand.Replace(m.Value, "from ");
                }
                else
                {
                    // When there is no TOP-then-FROM form, the text must still hold a TOP n
                    // somewhere. For "SELECT TOP 50 ASS_ID ..." this finds " TOP 50" and nothing
                    // is changed; a query with no TOP at all throws here, and the outer catch
                    // wraps that error again.
                    r = new Regex(@"\s*top\s*\d+[.]*", RegexOptions.IgnoreCase);
                    m = r.Match(localSearchCommand);
                    if (!m.Success) throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format("Impossibile individuare il valore da sostituire in '{0}'", localSearchCommand));
                }

                // Rimozione delle keyword TOP se precedute da DISTINCT perchè non accettata
                r = new Regex(@"distinct\s*TOP\s*\d+\s*", RegexOptions.IgnoreCase);
                // Collapses "DISTINCT TOP n " into "distinct ", e.g. "SELECT DISTINCT TOP 10 NAME"
                // becomes "SELECT distinct NAME", dropping the row limit for distinct queries.
                m = r.Match(localSearchCommand);
                if (m.Success)
                {
                    localSearchCommand = localSearchCommand.Replace(m.Value, "distinct ");
                }

                // Normalises LEFT OUTER JOIN to LEFT  JOIN. String.Replace changes every
                // occurrence of the exact matched text, but an occurrence spaced or cased
                // differently from the first match is left as it is.
                r = new Regex(@"left\s*outer\s*join", RegexOptions.IgnoreCase);
                m = r.Match(localSearchCommand);
                if (m.Success)
                {
                    localSearchCommand = localSearchCommand.Replace(m.Value, "LEFT  JOIN");
                }


                //connection string per gestire sia MS-SQL Server che Ms-Access
                OleDbConnection connection = new OleDbConnection(_localDbConnectionStringBuilder.ConnectionString);
                if (connection == null) throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore interno");
                bool isAccessConnStr = false;
                // The provider is again compared case-insensitively against the ACE 12.0 and Jet
                // 4.0 names; only these two count as Access and trigger the TOP stripping below.
                if (String.Compare(connection.Provider, "microsoft.ACE.OLEDB.12.0", true) == 0
                        || String.Compare(connection.Provider, "microsoft.Jet.OLEDB.4.0", true) == 0)
                {
                    isAccessConnStr = true;
                }

                // The connection is opened only after all text rewriting, so a rewriting error
                // never opens a connection.
                connection.Open();

                OleDbCommand cmd = connection.CreateCommand();
                cmd.CommandText = localSearchCommand;

                // For Access the first "top n" text is removed, and Replace drops every identical
                // occurrence, e.g. "SELECT TOP 50 ASS_ID ..." becomes "SELECT  ASS_ID ...". On
                // Access the query therefore returns every matching row and maxResults has no
                // effect.
                if (isAccessConnStr)
                {
                    //Accesso a MS-Access
                    r = new Regex(@"top\s*\d+", RegexOptions.IgnoreCase);
                    m = r.Match(cmd.CommandText);
                    if (m.Success)
                    {
                        cmd.CommandText = cmd.CommandText.Replace(m.Value, "");
                        string strHead = string.Empty;

                        //gestione del "distinct"
                        r = new Regex(@"select\s*distinct", RegexOptions.IgnoreCase);
                        m = r.Match(m.Value);
                        if (m.Success)
                        {
                            strHead = m.Value;
                        }

                        cmd.CommandText = cmd.CommandText + " " + strHead;
                    }
                }

                // Kept outside the try's local flow so the catch message and the trace log can
                // show the text that was actually executed.
                retCommand = cmd.CommandText;
                // The adapter is built from the command text and the open connection rather than
                // from cmd, so only the text set above matters, and Fill loads every returned row.
                OleDbDataAdapter ad = new OleDbDataAdapter(cmd.CommandText, connection);

                retTable = new DataTable();
                ad.Fill(retTable);
                connection.Close();
            }
            catch (Exception ex)
            {
                // Any failure, including the BrisaRexException thrown by the TOP check, is wrapped
                // here with the executed command appended to the message, so callers always see
                // origin Internal from this method.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore in PatientManager::performLocalCommand " + retCommand, ex);
            }
            finally
            {
                // Runs on success and failure alike and logs at Trace level the rewritten input
                // text next to the executed text; on Access the two differ by the removed TOP
                // clause.
                _log.LogMessage(string.Format("PatientManager::performLocalCommand\r\n\t_commandText:{0}\r\n\tcmd.CommandText:{1}", localSearchCommand, retCommand), LoggingLevel.Trace);
            }

            // Reached only on success; the table's columns are the aliases of the SELECT that was
            // run.
            return retTable;
        }

        /// <summary>
        /// Copies one NAZIONE-style row into a Nazione by column name; the generic argument of each
        /// DataHelper.CastField call sets the target type, e.g. NAZ_ISTAT read as int?.
        /// </summary>
        internal static void FillDataNazione(Nazione item, DataRow dr)
        {
            item.CodiceinternoNazione = DataHelper.CastField<string>(dr, "NAZ_COD");
            item.DescrizioneNazione = DataHelper.CastField<string>(dr, "NAZ_DES");
            item.IstatNazione = DataHelper.CastField<int?>(dr, "NAZ_ISTAT");
            item.DataInizioValidita = DataHelper.CastField<DateTime?>(dr, "NAZ_DATINI");
            item.DataFineValidita = DataHelper.CastField<DateTime?>(dr, "NAZ_DATFNE");
            item.FlagPaeseUE = DataHelper.CastField<string>(dr, "NAZ_FLAG_UE");
        }

        /// <summary>
        /// Maps a municipality row by column name; COM_NUM is read as non-nullable int while the
        /// ISTAT code and region are nullable.
        /// </summary>
        internal static void FillDataComune(Comune_IG comune, DataRow dr)
        {
            comune.CodiceInternoComune = DataHelper.CastField<int>(dr, "COM_NUM");
            comune.IstatComune = DataHelper.CastField<int?>(dr, "STA_ISTAT");
            comune.CodiceCatastale = DataHelper.CastField<string>(dr, "COD_STA");
            comune.CodiceCatastale = DataHelper.CastField<string>(dr, "COM_CHRZIO");
            comune.DescrizioneComune = DataHelper.CastField<string>(dr, "COM_DESSTA");
            comune.DataInizioValidita = DataHelper.CastField<DateTime?>(dr, "COM_INIZSH");
            comune.DataFineValidita = DataHelper.CastField<DateTime?>(dr, "COM_FNESHE");
            comune.CodiceRegione = DataHelper.CastField<int?>(dr, "COD_REG");
            comune.CodiceProvincia = DataHelper.CastField<string>(dr, "COD_PROV");
            comune.FlagComuneStatoEstero = DataHelper.CastField<string>(dr, "ESTERO");
            comune.FlagStatoEsteroUE = DataHelper.CastField<string>(dr, "COM_UE");
        }

        /// <summary>
        /// Maps an exemption row; validity days and the age limits are nullable ints, while the
        /// fixed quota and prescribable flag are read as strings.
        /// </summary>
        internal static void FillDataEsenzione(Esenzione item, DataRow dr)
        {
            item.CodiceEsenzione = DataHelper.CastField<string>(dr, "ESE_ID");
            item.DescrizioneEsenzione = DataHelper.CastField<string>(dr, "ESE_DESCRI");
            item.NoteEsenzione = DataHelper.CastField<string>(dr, "ESE_NOTE");
            item.CodiceTipoEsenzione = DataHelper.CastField<string>(dr, "ESE_TIPOESE");
            item.QuotaFissa = DataHelper.CastField<string>(dr, "ESE_QUOFIS");
            item.DataScadenzaEsenzione = DataHelper.CastField<DateTime?>(dr, "ESE_DATSCD");
            item.GiorniValidita = DataHelper.CastField<int?>(dr, "ESE_GIOVAL");
            item.Prescrivibile = DataHelper.CastField<string>(dr, "ESE_PRESCR");
            item.EtaMinima = DataHelper.CastField<int?>(dr, "ESE_ETAMIN");
            item.EtaMassima = DataHelper.CastField<int?>(dr, "ESE_ETAMAX");
        }

        /// <summary>
        /// Copies only the code and name of a diagnosis row.
        /// </summary>
        internal static void FillDataDiagnosi(Diagnosi item, DataRow dr)
        {
            item.CodiceDiagnosi = DataHelper.CastField<string>(dr, "DIA_ID");
            item.DescrizioneDiagnosi = DataHelper.CastField<string>(dr, "DIA_NOME");
        }

        /// <summary>
        /// Maps a doctor row; MED_ID and MED_DST are read as non-nullable int, so their columns are
        /// expected to hold values.
        /// </summary>
        internal static void FillDataMedico(Medico item, DataRow dr)
        {
            item.Codiceinterno = DataHelper.CastField<int>(dr, "MED_ID");
            item.CodiceRegionale = DataHelper.CastField<string>(dr, "MED_REGID");
            item.CognomeNome = DataHelper.CastField<string>(dr, "MED_CGNM_NME");
            item.CodiceFiscale = DataHelper.CastField<string>(dr, "MED_CODFIS");
            item.Sesso = DataHelper.CastField<string>(dr, "MED_SEXCOD");
            item.DataNascita = DataHelper.CastField<DateTime?>(dr, "MED_DATNAS");
            item.CodiceTipoMedico = DataHelper.CastField<string>(dr, "MED_TIPMED");
            item.DataCessazione = DataHelper.CastField<DateTime?>(dr, "MED_DATCES");
            item.CodiceDistretto = DataHelper.CastField<int>(dr, "MED_DST");
            item.TelefonoPerAssistiti = DataHelper.CastField<string>(dr, "MED_TELASS");
        }

        public void FillData(Comune_IG comune)
        {

        }

        /// <summary>
        /// Builds one patient per row in table order, reading columns by the alias names of the
        /// search SELECT; a null table gives null, an empty table gives an empty list that still
        /// carries the table.
        /// </summary>
        static X1V1PatientList FromDataRowsToX1V1PatientList(DataTable localTbl)
        {
            if (localTbl == null) return null;

            X1V1PatientList retList = new X1V1PatientList();
            int nRows = localTbl.Rows.Count;

            for (int i = 0; i < nRows; i++)
            {
                // ComuneNascita, ComuneResidenza and ComuneDomicilio are written through directly
                // below, so a new X1V1Patient must already hold non-null municipality objects or
                // this loop throws.
                X1V1Patient o = new X1V1Patient();

                // ID is read as Int64 and then assigned to IdPersona, the nullable key the search
                // filters on.
                o.IdPersona = DataHelper.CastField<Int64>(localTbl.Rows[i], "ID");
                o.PosizioneAssistenziale = DataHelper.CastField<string>(localTbl.Rows[i], "POSIZIONE_ASSISTENZIALE");
                o.TesseraSanitaria = DataHelper.CastField<string>(localTbl.Rows[i], "TESSERA_SANITARIA");
                o.CodiceFiscale = DataHelper.CastField<string>(localTbl.Rows[i], "COD_FISC");
                o.Cognome = DataHelper.CastField<string>(localTbl.Rows[i], "COGNOME");
                o.Nome = DataHelper.CastField<string>(localTbl.Rows[i], "NOME");
                o.Sesso = DataHelper.CastField<string>(localTbl.Rows[i], "SESSO");
                o.DataNascita = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "DATA_NASCITA");
                o.DataDecesso = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "DATA_DECESSO");
                o.DataImmigrazione = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "DATA_IMMIGRAZIONE");
                // Municipality codes are read as non-nullable int and stored as the internal code
                // of the nested municipality objects; the other municipality fields stay as the
                // constructor leaves them.
                o.ComuneNascita.CodiceInternoComune = DataHelper.CastField<int>(localTbl.Rows[i], "COMUNE_NASCITA");
                o.CodiceInternoNazionalita = DataHelper.CastField<string>(localTbl.Rows[i], "CITTADINANZA");
                o.ComuneResidenza.CodiceInternoComune = DataHelper.CastField<int>(localTbl.Rows[i], "COMUNE_RESIDENZA");
                o.IndirizzoResidenza = DataHelper.CastField<string>(localTbl.Rows[i], "INDIRIZZO_RESIDENZA");
                o.CapResidenza = DataHelper.CastField<string>(localTbl.Rows[i], "CAP_RESIDENZA");
                o.CodiceZonaSubcomResidenza = DataHelper.CastField<string>(localTbl.Rows[i], "COD_ZONA_RESIDENZA");
                o.DataDecorrenzaResidenza = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "DATA_DECORRENZA_RESIDENZA");
                o.CodiceRegioneASLResidenza = DataHelper.CastField<int?>(localTbl.Rows[i], "COD_REG_ASL_RESIDENZA");
                o.CodiceASLResidenza = DataHelper.CastField<int?>(localTbl.Rows[i], "COD_ASL_RESIDENZA");
                o.CodiceDistrettoASLAssistenza = DataHelper.CastField<string>(localTbl.Rows[i], "COD_DISTRETTO_RESIDENZA");
                o.ComuneDomicilio.CodiceInternoComune = DataHelper.CastField<int>(localTbl.Rows[i], "COMUNE_DOMICILIO");
                o.IndirizzoDomicilio = DataHelper.CastField<string>(localTbl.Rows[i], "INDIRIZZO_DOMICILIO");
                o.CapDomicilio = DataHelper.CastField<string>(localTbl.Rows[i], "CAP_DOMICILIO");
                o.CodiceZonaSubcomDomicilio = DataHelper.CastField<string>(localTbl.Rows[i], "COD_ZONA_DOMICILIO");
                o.CodiceMedicoMMG = DataHelper.CastField<int?>(localTbl.Rows[i], "COD_MMG");
                o.CodiceRegionaleMedicoMMG = DataHelper.CastField<string>(localTbl.Rows[i], "COD_REG_MMG");
                o.CognomeNomeMedicoMMG = DataHelper.CastField<string>(localTbl.Rows[i], "MMG");
                o.CodiceFiscaleMedicoMMG = DataHelper.CastField<string>(localTbl.Rows[i], "COD_FIS_MMG");
                o.DataSceltaMedicoMMG = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "DATA_SCELTA_MMG");
                o.CodiceRegioneASLAssistenza = DataHelper.CastField<int?>(localTbl.Rows[i], "COD_REG_ASL_ASSISTENZA");
                o.CodiceASLAssistenza = DataHelper.CastField<int?>(localTbl.Rows[i], "COD_ASL_ASSISTENZA");
                o.DataInizioAssistenza = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "DATA_INIZIO_ASSISTENZA");
                o.DataScadenzaAssistenza = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "DATA_SCADENZA_ASSISTENZA");
                o.DataTerminazioneAssistenza = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "DATA_TERMINAZIONE_ASSISTENZA");
                o.CodiceDistrettoASLResidenza = DataHelper.CastField<string>(localTbl.Rows[i], "COD_DIS_ASL_UTBR");
                o.Telefono1 = DataHelper.CastField<string>(localTbl.Rows[i], "TELEFONO1");
                o.Telefono2 = DataHelper.CastField<string>(localTbl.Rows[i], "TELEFONO2");
                o.Telefono3 = DataHelper.CastField<string>(localTbl.Rows[i], "TELEFONO3");
                o.IdRegionalePersona = DataHelper.CastField<string>(localTbl.Rows[i], "ID_REGIONALE_PERSONA");
                o.IdMaster = DataHelper.CastField<string>(localTbl.Rows[i], "ID_MASTER");
                o.UtenteInserimento = DataHelper.CastField<string>(localTbl.Rows[i], "UTENTE_INSERIMENTO");
                o.FonteInserimento = DataHelper.CastField<string>(localTbl.Rows[i], "FONTE_INSERIMENTO");
                o.TimestampInserimento = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "TIMESTAMP_INSERIMENTO");
                o.UtenteUltimaModifica = DataHelper.CastField<string>(localTbl.Rows[i], "UTENTE_ULTIMA_MODIFICA");
                o.FonteUltimaModifica = DataHelper.CastField<string>(localTbl.Rows[i], "FONTE_ULTIMA_MODIFICA");
                o.TimestampUltimaModifica = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "TIMESTAMP_ULTIMA_MODIFICA");
                o.TimestampUltimaSincronizzX1V1 = DataHelper.CastField<DateTime?>(localTbl.Rows[i], "ASS_DATAORAUPDX1V1");

                retList.Add(o);
            }
            // The source table stays attached to the list, so callers can still reach columns that
            // are not mapped onto patient properties.
            retList.Table = localTbl;
            return retList;
        }

        /// <summary>
        /// Rebuilds a DataTable from patients with the column names the search produces, plus
        /// CAMPO_AGGIUNTIVO_1 to 7 and ASS_DATAORAUPDX1V1; null input gives null and an empty list
        /// gives a table with columns but no rows.
        /// </summary>
        static public DataTable FromX1V1PatientListToDataTable(X1V1PatientList patientList)
        {
            if (patientList == null) return null;

            DataTable tmpTbl = new DataTable();
            // DataColumn cannot be typed with Nullable<T>, which is why each type, nullable or
            // not, passes through DataHelper.ToNonNullableType before the column is added.
            tmpTbl.Columns.Add("ID", DataHelper.ToNonNullableType(typeof(Int64)));
            tmpTbl.Columns.Add("POSIZIONE_ASSISTENZIALE", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("TESSERA_SANITARIA", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("COD_FISC", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("COGNOME", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("NOME", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("SESSO", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("DATA_NASCITA", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("DATA_DECESSO", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("DATA_IMMIGRAZIONE", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("COMUNE_NASCITA", DataHelper.ToNonNullableType(typeof(Int32)));
            // CITTADINANZA is declared with an integer type, while the patient stores the
            // nationality as a string, so the value assigned below has to be convertible to the
            // column type.
            tmpTbl.Columns.Add("CITTADINANZA", DataHelper.ToNonNullableType(typeof(Int32?)));
            tmpTbl.Columns.Add("COMUNE_RESIDENZA", DataHelper.ToNonNullableType(typeof(Int32)));
            tmpTbl.Columns.Add("INDIRIZZO_RESIDENZA", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("CAP_RESIDENZA", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("COD_ZONA_RESIDENZA", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("DATA_DECORRENZA_RESIDENZA", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("COD_REG_ASL_RESIDENZA", DataHelper.ToNonNullableType(typeof(Int32?)));
            tmpTbl.Columns.Add("COD_ASL_RESIDENZA", DataHelper.ToNonNullableType(typeof(Int32?)));
            tmpTbl.Columns.Add("COD_DISTRETTO_RESIDENZA", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("COMUNE_DOMICILIO", DataHelper.ToNonNullableType(typeof(Int32)));
            tmpTbl.Columns.Add("INDIRIZZO_DOMICILIO", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("CAP_DOMICILIO", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("COD_ZONA_DOMICILIO", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("COD_MMG", DataHelper.ToNonNullableType(typeof(Int32?)));
            tmpTbl.Columns.Add("COD_REG_MMG", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("MMG", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("COD_FIS_MMG", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("DATA_SCELTA_MMG", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("COD_REG_ASL_ASSISTENZA", DataHelper.ToNonNullableType(typeof(Int32?)));
            tmpTbl.Columns.Add("COD_ASL_ASSISTENZA", DataHelper.ToNonNullableType(typeof(Int32?)));
            tmpTbl.Columns.Add("DATA_INIZIO_ASSISTENZA", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("DATA_SCADENZA_ASSISTENZA", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("DATA_TERMINAZIONE_ASSISTENZA", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("COD_DIS_ASL_UTBR", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("TELEFONO1", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("TELEFONO2", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("TELEFONO3", DataHelper.ToNonNullableType(typeof(string)));
            // The CAMPO_AGGIUNTIVO columns receive no value in the loop, so each new row keeps the
            // column default for them.
            tmpTbl.Columns.Add("CAMPO_AGGIUNTIVO_1", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("CAMPO_AGGIUNTIVO_2", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("CAMPO_AGGIUNTIVO_3", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("ID_REGIONALE_PERSONA", DataHelper.ToNonNullableType(typeof(String)));
            tmpTbl.Columns.Add("ID_MASTER", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("CAMPO_AGGIUNTIVO_4", DataHelper.ToNonNullableType(typeof(Int64?)));
            tmpTbl.Columns.Add("CAMPO_AGGIUNTIVO_5", DataHelper.ToNonNullableType(typeof(Int64?)));
            tmpTbl.Columns.Add("CAMPO_AGGIUNTIVO_6", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("CAMPO_AGGIUNTIVO_7", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("UTENTE_INSERIMENTO", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("FONTE_INSERIMENTO", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("TIMESTAMP_INSERIMENTO", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("UTENTE_ULTIMA_MODIFICA", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("FONTE_ULTIMA_MODIFICA", DataHelper.ToNonNullableType(typeof(string)));
            tmpTbl.Columns.Add("TIMESTAMP_ULTIMA_MODIFICA", DataHelper.ToNonNullableType(typeof(DateTime?)));
            tmpTbl.Columns.Add("ASS_DATAORAUPDX1V1", DataHelper.ToNonNullableType(typeof(DateTime?)));

            foreach (X1V1Patient o in patientList)
            {
                DataRow dr = tmpTbl.NewRow();
                // NullToDBNullValue is applied to every property because a DataRow needs
                // DBNull.Value for a missing value rather than a C# null.
                dr["ID"] = DataHelper.NullToDBNullValue(o.IdPersona);
                dr["POSIZIONE_ASSISTENZIALE"] = DataHelper.NullToDBNullValue(o.PosizioneAssistenziale);
                dr["TESSERA_SANITARIA"] = DataHelper.NullToDBNullValue(o.TesseraSanitaria);
                dr["COD_FISC"] = DataHelper.NullToDBNullValue(o.CodiceFiscale);
                dr["COGNOME"] = DataHelper.NullToDBNullValue(o.Cognome);
                dr["NOME"] = DataHelper.NullToDBNullValue(o.Nome);
                dr["SESSO"] = DataHelper.NullToDBNullValue(o.Sesso);
                dr["DATA_NASCITA"] = DataHelper.NullToDBNullValue(o.DataNascita);
                dr["DATA_DECESSO"] = DataHelper.NullToDBNullValue(o.DataDecesso);
                dr["DATA_IMMIGRAZIONE"] = DataHelper.NullToDBNullValue(o.DataImmigrazione);
                // The nested municipality objects are read without a null check, the same
                // precondition the reverse mapping has.
                dr["COMUNE_NASCITA"] = DataHelper.NullToDBNullValue(o.ComuneNascita.CodiceInternoComune);
                dr["CITTADINANZA"] = DataHelper.NullToDBNullValue(o.CodiceInternoNazionalita);
                dr["COMUNE_RESIDENZA"] = DataHelper.NullToDBNullValue(o.ComuneResidenza.CodiceInternoComune);
                dr["INDIRIZZO_RESIDENZA"] = DataHelper.NullToDBNullValue(o.IndirizzoResidenza);
                dr["CAP_RESIDENZA"] = DataHelper.NullToDBNullValue(o.CapResidenza);
                dr["COD_ZONA_RESIDENZA"] = DataHelper.NullToDBNullValue(o.CodiceZonaSubcomResidenza);
                dr["DATA_DECORRENZA_RESIDENZA"] = DataHelper.NullToDBNullValue(o.DataDecorrenzaResidenza);
                dr["COD_REG_ASL_RESIDENZA"] = DataHelper.NullToDBNullValue(o.CodiceRegioneASLResidenza);
                dr["COD_ASL_RESIDENZA"] = DataHelper.NullToDBNullValue(o.CodiceASLResidenza);
                dr["COD_DISTRETTO_RESIDENZA"] = DataHelper.NullToDBNullValue(o.CodiceDistrettoASLAssistenza);
                dr["COMUNE_DOMICILIO"] = DataHelper.NullToDBNullValue(o.ComuneDomicilio.CodiceInternoComune);
                dr["INDIRIZZO_DOMICILIO"] = DataHelper.NullToDBNullValue(o.IndirizzoDomicilio);
                dr["CAP_DOMICILIO"] = DataHelper.NullToDBNullValue(o.CapDomicilio);
                dr["COD_ZONA_DOMICILIO"] = DataHelper.NullToDBNullValue(o.CodiceZonaSubcomDomicilio);
                dr["COD_MMG"] = DataHelper.NullToDBNullValue(o.CodiceMedicoMMG); 
                dr["COD_REG_MMG"] = DataHelper.NullToDBNullValue(o.CodiceRegionaleMedicoMMG); 
                dr["MMG"] = DataHelper.NullToDBNullValue(o.CognomeNomeMedicoMMG); 
                dr["COD_FIS_MMG"] = DataHelper.NullToDBNullValue(o.CodiceFiscaleMedicoMMG);
                dr["DATA_SCELTA_MMG"] = DataHelper.NullToDBNullValue(o.DataSceltaMedicoMMG);
                dr["COD_REG_ASL_ASSISTENZA"] = DataHelper.NullToDBNullValue(o.CodiceRegioneASLAssistenza);
                dr["COD_ASL_ASSISTENZA"] = DataHelper.NullToDBNullValue(o.CodiceASLAssistenza);
                dr["DATA_INIZIO_ASSISTENZA"] = DataHelper.NullToDBNullValue(o.DataInizioAssistenza);
                dr["DATA_SCADENZA_ASSISTENZA"] = DataHelper.NullToDBNullValue(o.DataScadenzaAssistenza);
                dr["DATA_TERMINAZIONE_ASSISTENZA"] = DataHelper.NullToDBNullValue(o.DataTerminazioneAssistenza);
                dr["COD_DIS_ASL_UTBR"] = DataHelper.NullToDBNullValue(o.CodiceDistrettoASLResidenza);
                dr["TELEFONO1"] = DataHelper.NullToDBNullValue(o.Telefono1);
                dr["TELEFONO2"] = DataHelper.NullToDBNullValue(o.Telefono2);
                dr["TELEFONO3"] = DataHelper.NullToDBNullValue(o.Telefono3);
                dr["ID_REGIONALE_PERSONA"] = DataHelper.NullToDBNullValue(o.IdRegionalePersona);
                dr["ID_MASTER"] = DataHelper.NullToDBNullValue(o.IdMaster);
                dr["UTENTE_INSERIMENTO"] = DataHelper.NullToDBNullValue(o.UtenteInserimento);
                dr["FONTE_INSERIMENTO"] = DataHelper.NullToDBNullValue(o.FonteInserimento);
                dr["TIMESTAMP_INSERIMENTO"] = DataHelper.NullToDBNullValue(o.TimestampInserimento);
                dr["UTENTE_ULTIMA_MODIFICA"] = DataHelper.NullToDBNullValue(o.UtenteUltimaModifica);
                dr["FONTE_ULTIMA_MODIFICA"] = DataHelper.NullToDBNullValue(o.FonteUltimaModifica);
                dr["TIMESTAMP_ULTIMA_MODIFICA"] = DataHelper.NullToDBNullValue(o.TimestampUltimaModifica);
                // TimestampUltimaSincronizzX1V1 goes to ASS_DATAORAUPDX1V1, the column name the
                // reverse mapping reads, so the value round-trips through this table.
                dr["ASS_DATAORAUPDX1V1"] = DataHelper.NullToDBNullValue(o.TimestampUltimaSincronizzX1V1);
                tmpTbl.Rows.Add(dr);
            }
            // Row order matches the enumeration order of the patient list.
            return tmpTbl;
        }
    }
}
