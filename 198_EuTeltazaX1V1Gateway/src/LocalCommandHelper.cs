/*
 * Queries a local patient registry over OLE DB and converts between result rows and X1V1Patient
 * objects. ExecuteLocalCommand either builds a filtered, parameterized SELECT from a patient's
 * fields or takes a ready-made SQL text, and passes it to the private ExecuteSqlCommand. That
 * method renames tables and columns to the local schema, rewrites TOP for Oracle OLE DB providers,
 * fills a DataTable and logs both the requested and the executed command.
 * FromDataTableToX1V1PatientList then maps each row to a patient. The static FillData* methods
 * copy single rows into lookup entities, and FromX1V1PatientListToDataTable converts a patient
 * list back into a table.
 */
using Eu.Teltaza.X1V1Gateway.Resources;
using It.Eim.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using Eu.Teltaza.X1V1Gateway.DAL;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Holds the local connection settings and a logger; each query opens its own OleDbConnection,
    /// so no database state is kept between calls.
    /// </summary>
    internal class LocalCommandHelper
    {
        #region Data member

        /// <summary>
        /// Null means no local database is configured; each query entry point checks this first and
        /// returns null instead of querying.
        /// </summary>
        private DbConnectionStringBuilder _localDbConnectionStringBuilder = null;
        /// <summary>
        /// Used in the finally block of ExecuteSqlCommand, so it is written to on both success and
        /// failure; a null logger makes that block throw a NullReferenceException.
        /// </summary>
        private LoggableClass _log = null;
        private X1V1GatewayConnection _localConnection = null;
        
        #endregion

        #region Public property

        public X1V1GatewayConnection LocalConnection { get { return _localConnection; } }

        #endregion

        #region Public method

        /// <summary>
        /// Only stores the two references without checking them; passing a null builder turns every
        /// later query into a null result.
        /// </summary>
        public LocalCommandHelper(DbConnectionStringBuilder localDbConnectionStringBuilder, LoggableClass log)
        {
            _localDbConnectionStringBuilder = localDbConnectionStringBuilder;
            _log = log;
        }

        /// <summary>
        /// Searches the local registry with filters taken from the non-empty fields of patient,
        /// returning at most maxResults rows. Errors reach the caller as X1V1GatewayException.
        /// </summary>
        public X1V1PatientList ExecuteLocalCommand(PatientManager_OperationType operationType, X1V1Patient patient, int maxResults)
        {
            // Callers must tell a null result (no local database) apart from an empty list (no
            // rows matched).
            if (_localDbConnectionStringBuilder == null) //se non ho il database locale
                return null;

            //eseguo l'interrogazione
            DataTable datatable = ExecuteSqlCommand(patient, maxResults);

            //converto il risultato in una lista
            X1V1PatientList patientList = FromDataTableToX1V1PatientList(datatable);

            // The list also carries the raw DataTable in its Table property, set during the
            // conversion.
            return patientList;
        }

        /// <summary>
        /// Runs caller-supplied SQL text with no parameters. The text must select FROM Anagrafe or
        /// FROM AppCn_LogMsgAnagrafe_Tab, or ExecuteSqlCommand rejects it.
        /// </summary>
        public X1V1PatientList ExecuteLocalCommand(PatientManager_OperationType operationType, string command)
        {
            if (_localDbConnectionStringBuilder == null) //se non ho il database locale
                return null;

            //eseguo l'interrogazione
            DataTable datatable = ExecuteSqlCommand(command);

            //converto il risultato in una lista
            X1V1PatientList patientList = FromDataTableToX1V1PatientList(datatable);

            return patientList;
        }


        /// <summary>
        /// Builds a SELECT over Anagrafe whose WHERE clause has one AND condition per filled
        /// patient field, then runs it through the parameterized overload.
        /// </summary>
        private DataTable ExecuteSqlCommand(X1V1Patient patient, int maxResults)
        {
            try
            {
                // A search is accepted only if it has IdPersona, IdMaster, IdRegionalePersona,
                // both Cognome and Nome, one of TesseraSanitaria, CodiceFiscale or CodiceSTP, or
                // TEAM_CIN. Sesso, DataNascita and CodiceInternoComuneNascita never qualify alone;
                // for example Cognome with DataNascita but no Nome is rejected with a
                // Client-origin error.
                if (
                        (
                            (!patient.IdPersona.HasValue)
                            &&
                            (String.IsNullOrEmpty(patient.IdMaster))
                            &&
                            (String.IsNullOrEmpty(patient.IdRegionalePersona))
                            &&
                            ((String.IsNullOrEmpty(patient.Cognome)) || (String.IsNullOrEmpty(patient.Nome)))
                            &&
                            (String.IsNullOrEmpty(patient.TesseraSanitaria) && String.IsNullOrEmpty(patient.CodiceFiscale) && String.IsNullOrEmpty(patient.CodiceSTP))
                        )
                        && string.IsNullOrEmpty(patient.TEAM_CIN)
                    )
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, X1V1GatewayLangResources.INSUFF_SEARCH_FILTER);


                // OLE DB binds ? placeholders by position, not by name, so each Add below must
                // happen in the same order as its ? is appended to the query.
                List<OleDbParameter> parameters = new List<OleDbParameter>();
                // WHERE 0=0 lets every filter simply append " AND ..." whatever comes first. With
                // maxResults 50 this gives "SELECT TOP 50 * FROM Anagrafe WHERE 0=0"; the table
                // name is swapped later in ExecuteSqlCommand.
                string query = String.Format("SELECT TOP {0} * FROM Anagrafe WHERE 0=0", maxResults);
                // IdPersona is written into the text as a number and adds no parameter, so the
                // positional order of the ? parameters is unaffected.
                if (patient.IdPersona.HasValue)
                    query += String.Format(" AND IdPersona={0}", patient.IdPersona);
                if (!String.IsNullOrEmpty(patient.IdMaster))
                {
                    query += " AND IdMaster=?";
                    parameters.Add(new OleDbParameter("IdMaster", patient.IdMaster));
                }
                if (!String.IsNullOrEmpty(patient.IdRegionalePersona))
                {
                    query += " AND IdRegionalePersona=?";
                    parameters.Add(new OleDbParameter("IdRegionalePersona", patient.IdRegionalePersona));
                }
                // Names are prefix matches: a Cognome of "ROSS" is sent as "ROSS%" and matches any
                // surname that starts with those letters.
                if (!String.IsNullOrEmpty(patient.Cognome))
                {
                    query += " AND Cognome LIKE ?";
                    parameters.Add(new OleDbParameter("Cognome", patient.Cognome + "%"));
                }
                if (!String.IsNullOrEmpty(patient.Nome))
                {
                    query += " AND Nome LIKE ?";
                    parameters.Add(new OleDbParameter("Nome", patient.Nome + "%"));
                }
                if (!String.IsNullOrEmpty(patient.Sesso))
                {
                    query += " AND Sesso=?";
                    parameters.Add(new OleDbParameter("Sesso", patient.Sesso));
                }
                // The birth date is written into the SQL as a literal rather than a parameter, and
                // only year, month and day are used, so any time part is ignored.
                if (patient.DataNascita.HasValue)
                {
                    string dataNascita;
                    // Picks the literal form: TO_DATE with a YYYYMMDD string when the comparison
                    // matches one of the two Oracle provider names, otherwise the ODBC escape {d
                    // 'YYYY-MM-DD'}, where the doubled braces in the format string produce literal
                    // braces. For 5 March 1970 this gives TO_DATE('19700305','YYYYMMDD') or {d
                    // '1970-03-05'}.
                    if ((String.Compare(_localDbConnectionStringBuilder.ConnectionString, "MSDAORA.1", true) == 0) || (String.Compare(_localDbConnectionStringBuilder.ConnectionString, "OraOLEDB.Oracle.1", true) == 0))
                        dataNascita = String.Format("TO_DATE('{0:D4}{1:D2}{2:D2}','YYYYMMDD')", patient.DataNascita.Value.Year, patient.DataNascita.Value.Month, patient.DataNascita.Value.Day);
                    else
                        dataNascita = String.Format("{{d '{0:D4}-{1:D2}-{2:D2}'}}", patient.DataNascita.Value.Year, patient.DataNascita.Value.Month, patient.DataNascita.Value.Day);
                    query += String.Format(" AND DataNascita={0}", dataNascita);
                }
                if (!String.IsNullOrEmpty(patient.TesseraSanitaria))
                {
                    query += " AND TesseraSanitaria=?";
                    parameters.Add(new OleDbParameter("TesseraSanitaria", patient.TesseraSanitaria));
                }
                if (!String.IsNullOrEmpty(patient.CodiceFiscale))
                {
                    query += " AND CodiceFiscale=?";
                    parameters.Add(new OleDbParameter("CodiceFiscale", patient.CodiceFiscale));
                }
                // Like IdPersona, this numeric code is put into the text directly and consumes no
                // positional parameter.
                if (patient.CodiceInternoComuneNascita.HasValue)
                    query += String.Format(" AND CodiceInternoComuneNascita={0}", patient.CodiceInternoComuneNascita);
                if (!string.IsNullOrEmpty(patient.CodiceSTP))
                {
                    query += " AND CodiceSTP=?";
                    parameters.Add(new OleDbParameter("CodiceSTP", patient.CodiceSTP));
                }
                // The TEAM_CIN property is matched against the column CodiceTEAM.
                if (!string.IsNullOrEmpty(patient.TEAM_CIN))
                {
                    query += " AND CodiceTEAM=?";
                    parameters.Add(new OleDbParameter("CodiceTEAM", patient.TEAM_CIN));
                }
                // The array keeps the order of the Add calls above, which matches the order of the
                // ? placeholders in query.
                return ExecuteSqlCommand(query, parameters.ToArray());
            }
            catch (X1V1GatewayException ex)
            {
                // Gateway exceptions, including the insufficient-filter error above, are passed on
                // without wrapping, so their Client origin reaches the caller.
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure while building the query is wrapped as an Internal gateway
                // error, keeping the original as the inner exception.
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore in ExecuteSqlCommand", ex);
            }
        }

        /// <summary>
        /// Convenience overload for unparameterized text; the empty array means no parameters are
        /// attached.
        /// </summary>
        private DataTable ExecuteSqlCommand(string command)
        {
            return ExecuteSqlCommand(command, new OleDbParameter[0]);
        }

        /// <summary>
        /// Adapts the command to the local schema, runs it and returns the filled table. Steps in
        /// order: rename the FROM target, rename two filter columns, open the connection, attach
        /// parameters in order, rewrite TOP for Oracle providers, fill, close. Every failure
        /// becomes an X1V1GatewayException, and the command is logged whatever the outcome.
        /// </summary>
        private DataTable ExecuteSqlCommand(string command, OleDbParameter[] parameters)
        {
            if (_localDbConnectionStringBuilder == null) //se non ho il database locale
                return null;

            // Stays empty until the final text is known, so a failure before that point yields an
            // error message and a log entry with an empty executed command.
            string resultingCommand = string.Empty;
            DataTable resultingTable = null;
            try
            {
                //tabella Anagrafe in X1V1 equivale a vista AppCn_Anagrafe_Tab in Teltaza
                Regex rx = new Regex(@"\s+FROM\s+ANAGRAFE\s+", RegexOptions.IgnoreCase);
                // The pattern needs whitespace on both sides of the table name, so " FROM Anagrafe
                // WHERE ..." matches but a command ending right after "FROM Anagrafe" does not and
                // falls through to the log-table check.
                Match match = rx.Match(command);
                if (match.Success)
                {
                    // String.Replace swaps every occurrence of the exact matched text, including
                    // its original whitespace and casing, not only the first match.
                    command = command.Replace(match.Value, " FROM AppCn_Anagrafe_Tab ");
                    command = command.Replace(match.Value, ", E.CodiceEsenzione FROM AppCn_Anagrafe_Tab A LEFT JOIN AppCn_AnagrafeEsentiTutte_Tab E ON E.IdPersona=A.IdPersona ");
                }
                else
                {
                    //tabella LogMsgAnagrafe in X1V1 equivale a vista AppCN_LogMsgAnagrafe_Tab in Teltaza
                    rx = new Regex(@"\s+FROM\s+AppCn_LogMsgAnagrafe_Tab\s+", RegexOptions.IgnoreCase);
                    // Commands on the log view pass unchanged; any other FROM target is rejected
                    // here, and the catch below wraps this error again in the generic
                    // SQL-execution error.
                    match = rx.Match(command);
                    if (!match.Success)
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, String.Format("Errore di sintassi nella parte FROM del comando: {0}", command));
                }
                //converte la colonna ComuneNascita nel nome della colonna teltaza CodiceInternoComuneNascita
                rx = new Regex(@"\s+ComuneNascita\s*=", RegexOptions.IgnoreCase);
                // Only "ComuneNascita =" comparisons preceded by whitespace are renamed, so a
                // qualified form such as A.ComuneNascita= is left as written.
                match = rx.Match(command);
                if (match.Success)
                    command = command.Replace(match.Value, " CodiceInternoComuneNascita=");
                //converte la colonna ComuneResidenza nel nome della colonna teltaza CodiceInternoComResidenza
                rx = new Regex(@"\s+ComuneResidenza\s*=", RegexOptions.IgnoreCase);
                // Same rule as above: only a whitespace-preceded equality on ComuneResidenza is
                // renamed.
                match = rx.Match(command);
                if (match.Success)
                    command = command.Replace(match.Value, " CodiceInternoComResidenza=");

                // A fresh connection per call, opened just before the command is created and
                // closed after the fill.
                OleDbConnection connection = new OleDbConnection(_localDbConnectionStringBuilder.ConnectionString);
                if (connection == null)
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Non e` stato possibile connettersi al database locale");

                bool isOracle = false;
                // Provider is read from the connection string and compared case-insensitively with
                // the two Oracle OLE DB provider names; isOracle then controls the TOP rewrite.
                if ((string.Compare(connection.Provider, "MSDAORA.1", true) == 0) || (string.Compare(connection.Provider, "OraOLEDB.Oracle.1", true) == 0))
                    isOracle = true;
                connection.Open();
                OleDbCommand teltazaCommand = connection.CreateCommand();
                teltazaCommand.CommandText = command;
                // Parameters are attached in array order, which must match the order of the ?
                // placeholders because OLE DB binds by position.
                foreach (OleDbParameter parameter in parameters)
                    teltazaCommand.Parameters.Add(parameter);
                OleDbDataAdapter dataAdapter;
                if (isOracle)
                {
                    // Oracle has no TOP, so a leading "SELECT TOP n" with n of at least 1 is
                    // turned into a rownum-limited subquery. A count of 0 does not match [1-9]\d*
                    // and the text is left unchanged.
                    Regex rxOracle = new Regex(@"^\s*SELECT\s+TOP\s+[1-9]\d*", RegexOptions.IgnoreCase);
                    Match matchOracle = rxOracle.Match(teltazaCommand.CommandText);
                    if (matchOracle.Success)
                    {
                        // For "SELECT TOP 50 * FROM AppCn_Anagrafe_Tab WHERE 0=0" the text becomes
                        // " SELECT * FROM (SELECT  * FROM AppCn_Anagrafe_Tab WHERE 0=0", and the
                        // line below closes it with " ) where rownum <= 50".
                        teltazaCommand.CommandText = teltazaCommand.CommandText.Replace(matchOracle.Value, " SELECT * FROM (SELECT ");
                        string topCount = string.Empty;
                        // "SELECT TOP" contains no digits, so the first run of digits in the
                        // matched prefix is always the row count; with "SELECT TOP 50" it is "50".
                        Regex regEx = new Regex(@"[0-9]\d*", RegexOptions.IgnoreCase);
                        Match countMatch = regEx.Match(matchOracle.Value);
                        if (countMatch.Success)
                        {
                            topCount = countMatch.Value;
                        }
                        // Closes the subquery opened above and limits the outer query to the
                        // extracted count of rows.
                        teltazaCommand.CommandText += " ) where rownum <= " + countMatch.Value;
                    }
                }
                // Saved so the error message and the trace log show the SQL actually sent,
                // including the Oracle rewrite.
                resultingCommand = teltazaCommand.CommandText;
                dataAdapter = new OleDbDataAdapter(teltazaCommand);

                resultingTable = new DataTable();
                // The adapter uses the connection that is already open; the table gets one column
                // per selected column, named as the database returns them.
                dataAdapter.Fill(resultingTable);
                connection.Close();
            }
            catch (Exception ex)
            {
                // Every failure in this method, including the FROM syntax error thrown above, ends
                // up here as an Internal error that carries the executed SQL text.
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore durante l'esecuzione del comando SQL: " + resultingCommand, ex);
            }
            finally
            {
                // Runs on success and on failure. command here already has the table and column
                // renames but not the Oracle TOP rewrite, which appears only in resultingCommand.
                _log.LogMessage(string.Format("Comando richiesto:\r\n{0}\r\n\r\nComando SQL eseguito:\r\n{1}\r\n", command, resultingCommand), LoggingLevel.Trace);
            }

            // On success this is a filled table, possibly with zero rows; null is returned only by
            // the early check when no local database is configured.
            return resultingTable;
        }

        /// <summary>
        /// Copies one row into a Nazione by column name, using the generic argument as the target
        /// type. The column names, including the lowercase "i" in CodiceinternoNazione, must match
        /// those in the row.
        /// </summary>
        internal static void FillDataNazione(Nazione item, DataRow dr)
        {
            item.CodiceinternoNazione = DataHelper.CastField<string>(dr, "CodiceinternoNazione");
            item.DescrizioneNazione = DataHelper.CastField<string>(dr, "DescrizioneNazione");
            item.IstatNazione = DataHelper.CastField<int?>(dr, "IstatNazione");
            item.DataInizioValidita = DataHelper.CastField<DateTime?>(dr, "DataInizioValidita");
            item.DataFineValidita = DataHelper.CastField<DateTime?>(dr, "DataFineValidita");
            item.FlagPaeseUE = DataHelper.CastField<String>(dr, "FlagPaeseUE");
        }

        /// <summary>
        /// Copies one row into a Comune. CodiceInternoComune is read as a non-nullable int, while
        /// the other numeric and date columns are read as nullable types.
        /// </summary>
        internal static void FillDataComune(Comune comune, DataRow dr)
        {
            comune.CodiceInternoComune = DataHelper.CastField<int>(dr, "CodiceInternoComune");
            comune.IstatComune = DataHelper.CastField<int?>(dr, "IstatComune");
            comune.CodiceCatastale = DataHelper.CastField<string>(dr, "CodiceCatastale");
            comune.CodiceCatastale = DataHelper.CastField<string>(dr, "CodiceDistretto");   
            comune.DescrizioneComune = DataHelper.CastField<string>(dr, "DescrizioneComune");
            comune.DataInizioValidita = DataHelper.CastField<DateTime?>(dr, "DataInizioValidita");
            comune.DataFineValidita = DataHelper.CastField<DateTime?>(dr, "DataFineValidita");
            comune.CodiceRegione = DataHelper.CastField<int?>(dr, "CodiceRegione");
            comune.CodiceProvincia = DataHelper.CastField<string>(dr, "CodiceProvincia");
            comune.FlagComuneStatoEstero = DataHelper.CastField<string>(dr, "FlagComuneStatoEstero");
            comune.FlagStatoEsteroUE = DataHelper.CastField<string>(dr, "FlagStatoEsteroUE");
        }

        /// <summary>
        /// Copies one row into an Esenzione. The date and the three numeric columns are read as
        /// nullable types, and the rest are read as strings.
        /// </summary>
        internal static void FillDataEsenzione(Esenzione item, DataRow dr)
        {
            item.CodiceEsenzione = DataHelper.CastField<string>(dr, "CodiceEsenzione");
            item.DescrizioneEsenzione = DataHelper.CastField<string>(dr, "DescrizioneEsenzione");
            item.NoteEsenzione = DataHelper.CastField<string>(dr, "NoteEsenzione");
            item.CodiceTipoEsenzione = DataHelper.CastField<string>(dr, "CodiceTipoEsenzione");
            item.QuotaFissa = DataHelper.CastField<string>(dr, "QuotaFissa");
            item.DataScadenzaEsenzione = DataHelper.CastField<DateTime?>(dr, "DataScadenzaEsenzione");
            item.GiorniValidita = DataHelper.CastField<int?>(dr, "GiorniValidita");
            item.Prescrivibile = DataHelper.CastField<string>(dr, "Prescrivibile");
            item.EtaMinima = DataHelper.CastField<int?>(dr, "EtaMinima");
            item.EtaMassima = DataHelper.CastField<int?>(dr, "EtaMassima");
        }

        /// <summary>
        /// Copies the code and the description of a diagnosis from the row.
        /// </summary>
        internal static void FillDataDiagnosi(Diagnosi item, DataRow dr)
        {
            item.CodiceDiagnosi = DataHelper.CastField<string>(dr, "CodiceDiagnosi");
            item.DescrizioneDiagnosi = DataHelper.CastField<string>(dr, "DescrizioneDiagnosi");
        }

        /// <summary>
        /// Copies one row into a Medico. Codiceinterno and CodiceDistretto are read as non-nullable
        /// int, while the two dates are nullable.
        /// </summary>
        internal static void FillDataMedico(Medico item, DataRow dr)
        {
            item.Codiceinterno = DataHelper.CastField<int>(dr, "Codiceinterno");
            item.CodiceRegionale = DataHelper.CastField<string>(dr, "CodiceRegionale");
            item.CognomeNome = DataHelper.CastField<string>(dr, "CognomeNome");
            item.CodiceFiscale = DataHelper.CastField<string>(dr, "CodiceFiscale");
            item.Sesso = DataHelper.CastField<string>(dr, "Sesso");
            item.DataNascita = DataHelper.CastField<DateTime?>(dr, "DataNascita");
            item.CodiceTipoMedico = DataHelper.CastField<string>(dr, "CodiceTipoMedico");
            item.DataCessazione = DataHelper.CastField<DateTime?>(dr, "DataCessazione");
            item.CodiceDistretto = DataHelper.CastField<int>(dr, "CodiceDistretto");
            item.TelefonoPerAssistiti = DataHelper.CastField<string>(dr, "TelefonoPerAssistiti");
        }

        public void FillData(Comune comune)
        {
        }
        
        /// <summary>
        /// Converts each row into a new X1V1Patient, keeping row order. A null table gives null,
        /// and a table with no rows gives an empty list whose Table is still set.
        /// </summary>
        private static X1V1PatientList FromDataTableToX1V1PatientList(DataTable table)
        {
            if (table == null)
                return null;
            X1V1PatientList patientList = new X1V1PatientList();
            int rowsCount = table.Rows.Count;
            for (int row = 0; row < rowsCount; row++)
            {
                X1V1Patient patient = new X1V1Patient();

                // The identifier is read as long and stored in the nullable IdPersona property,
                // the same property ExecuteSqlCommand filters on.
                patient.IdPersona = DataHelper.CastField<long>(table.Rows[row], "IdPersona");
                patient.PosizioneAssistenziale = DataHelper.CastField<string>(table.Rows[row], "PosizioneAssistenziale");
                patient.TesseraSanitaria = DataHelper.CastField<string>(table.Rows[row], "TesseraSanitaria");
                patient.CodiceFiscale = DataHelper.CastField<string>(table.Rows[row], "CodiceFiscale");
                patient.Cognome = DataHelper.CastField<string>(table.Rows[row], "Cognome");
                patient.Nome = DataHelper.CastField<string>(table.Rows[row], "Nome");
                patient.Sesso = DataHelper.CastField<string>(table.Rows[row], "Sesso");
                patient.DataNascita = DataHelper.CastField<DateTime?>(table.Rows[row], "DataNascita");
                patient.DataDecesso = DataHelper.CastField<DateTime?>(table.Rows[row], "DataDecesso");
                patient.DataImmigrazione = DataHelper.CastField<DateTime?>(table.Rows[row], "DataImmigrazione");
                // The three place codes are written into the code of the patient's nested Comune
                // objects, so those objects must already exist on a new X1V1Patient. The column
                // names are the local ones that ExecuteSqlCommand substitutes for ComuneNascita
                // and ComuneResidenza.
                patient.ComuneNascita.CodiceInternoComune = DataHelper.CastField<int>(table.Rows[row], "CodiceInternoComuneNascita");
                patient.CodiceInternoNazionalita = DataHelper.CastField<string>(table.Rows[row], "CodiceinternoNazionalita");
                patient.ComuneResidenza.CodiceInternoComune = DataHelper.CastField<int>(table.Rows[row], "CodiceInternoComResidenza");
                patient.IndirizzoResidenza = DataHelper.CastField<string>(table.Rows[row], "IndirizzoResidenza");
                patient.CapResidenza = DataHelper.CastField<string>(table.Rows[row], "CapResidenza");
                patient.CodiceZonaSubcomResidenza = DataHelper.CastField<string>(table.Rows[row], "CodiceZonaSubcomResidenza");
                patient.DataDecorrenzaResidenza = DataHelper.CastField<DateTime?>(table.Rows[row], "DataDecorrenzaResidenza");
                patient.CodiceRegioneASLResidenza = DataHelper.CastField<int?>(table.Rows[row], "CodiceRegioneASLResidenza");
                patient.CodiceASLResidenza = DataHelper.CastField<int?>(table.Rows[row], "CodiceASLResidenza");
                patient.CodiceDistrettoASLAssistenza = DataHelper.CastField<string>(table.Rows[row], "CodiceDistrettoASLAssistenza");
                patient.ComuneDomicilio.CodiceInternoComune = DataHelper.CastField<int>(table.Rows[row], "CodiceInternoComDomicilio");
                patient.IndirizzoDomicilio = DataHelper.CastField<string>(table.Rows[row], "IndirizzoDomicilio");
                patient.CapDomicilio = DataHelper.CastField<string>(table.Rows[row], "CapDomicilio");
                patient.CodiceZonaSubcomDomicilio = DataHelper.CastField<string>(table.Rows[row], "CodiceZonaSubcomDomicilio");
                patient.CodiceMedicoMMG = DataHelper.CastField<int?>(table.Rows[row], "CodiceMedicoMMG");
                patient.CodiceRegionaleMedicoMMG = DataHelper.CastField<string>(table.Rows[row], "CodiceRegionaleMedicoMMG");
                patient.CognomeNomeMedicoMMG = DataHelper.CastField<string>(table.Rows[row], "CognomeNomeMedicoMMG");
                patient.CodiceFiscaleMedicoMMG = DataHelper.CastField<string>(table.Rows[row], "CodiceFiscaleMedicoMMG");
                patient.DataSceltaMedicoMMG = DataHelper.CastField<DateTime?>(table.Rows[row], "DataSceltaMedicoMMG");
                patient.CodiceRegioneASLAssistenza = DataHelper.CastField<int?>(table.Rows[row], "CodiceRegioneASLAssistenza");
                patient.CodiceASLAssistenza = DataHelper.CastField<int?>(table.Rows[row], "CodiceASLAssistenza");
                patient.DataInizioAssistenza = DataHelper.CastField<DateTime?>(table.Rows[row], "DataInizioAssistenza");
                patient.DataScadenzaAssistenza = DataHelper.CastField<DateTime?>(table.Rows[row], "DataScadenzaAssistenza");
                patient.DataTerminazioneAssistenza = DataHelper.CastField<DateTime?>(table.Rows[row], "DataTerminazioneAssistenza");
                patient.CodiceDistrettoASLResidenza = DataHelper.CastField<string>(table.Rows[row], "CodiceDistrettoASLResidenza");
                patient.Telefono1 = DataHelper.CastField<string>(table.Rows[row], "Telefono1");
                patient.Telefono2 = DataHelper.CastField<string>(table.Rows[row], "Telefono2");
                patient.Telefono3 = DataHelper.CastField<string>(table.Rows[row], "Telefono3");
                patient.IdRegionalePersona = DataHelper.CastField<string>(table.Rows[row], "IdRegionalePersona");
                patient.IdMaster = DataHelper.CastField<string>(table.Rows[row], "IdMaster");
                patient.UtenteInserimento = DataHelper.CastField<string>(table.Rows[row], "UtenteInserimento");
                patient.FonteInserimento = DataHelper.CastField<string>(table.Rows[row], "FonteInserimento");
                patient.TimestampInserimento = DataHelper.CastField<DateTime?>(table.Rows[row], "TimestampInserimento");
                patient.UtenteUltimaModifica = DataHelper.CastField<string>(table.Rows[row], "UtenteUltimaModifica");
                patient.FonteUltimaModifica = DataHelper.CastField<string>(table.Rows[row], "FonteUltimaModifica");
                patient.TimestampUltimaModifica = DataHelper.CastField<DateTime?>(table.Rows[row], "TimestampUltimaModifica");
                patient.TimestampUltimaSincronizzX1V1 = DataHelper.CastField<DateTime?>(table.Rows[row], "TimestampUltimaSincronizzX1V1");
                
                patientList.Add(patient);
            }
            // Keeping the source table gives callers access to selected columns that have no
            // patient property.
            patientList.Table = table;
            return patientList;
        }

        /// <summary>
        /// Builds a table with a fixed schema of 54 columns and one row per patient, in list order;
        /// a null list gives null. Seven columns, from CodiceMotivoTerminazione to Annullato, are
        /// never assigned in the loop, so they stay DBNull in every row.
        /// </summary>
        public static DataTable FromX1V1PatientListToDataTable(X1V1PatientList patientList)
        {
            if (patientList == null)
                return null;
            DataTable table = new DataTable();
            // DataColumn does not accept Nullable<T> column types, so each declared type goes
            // through DataHelper.ToNonNullableType before the column is created.
            table.Columns.Add("IdPersona", DataHelper.ToNonNullableType(typeof(long)));
            table.Columns.Add("PosizioneAssistenziale", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("TesseraSanitaria", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CodiceFiscale", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("Cognome", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("Nome", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("Sesso", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("DataNascita", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("DataDecesso", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("DataImmigrazione", DataHelper.ToNonNullableType(typeof(DateTime?)));
            // The three place-code columns use the same names that FromDataTableToX1V1PatientList
            // reads, so a table built here can be mapped back with that method.
            table.Columns.Add("CodiceInternoComuneNascita", DataHelper.ToNonNullableType(typeof(int)));
            table.Columns.Add("CodiceInternoNazionalita", DataHelper.ToNonNullableType(typeof(int?)));
            table.Columns.Add("CodiceInternoComResidenza", DataHelper.ToNonNullableType(typeof(int)));
            table.Columns.Add("IndirizzoResidenza", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CapResidenza", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CodiceZonaSubcomResidenza", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("DataDecorrenzaResidenza", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("CodiceRegioneASLResidenza", DataHelper.ToNonNullableType(typeof(int?)));
            table.Columns.Add("CodiceASLResidenza", DataHelper.ToNonNullableType(typeof(int?)));
            table.Columns.Add("CodiceDistrettoASLAssistenza", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CodiceInternoComDomicilio", DataHelper.ToNonNullableType(typeof(int)));
            table.Columns.Add("IndirizzoDomicilio", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CapDomicilio", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CodiceZonaSubcomDomicilio", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CodiceMedicoMMG", DataHelper.ToNonNullableType(typeof(int?)));
            table.Columns.Add("CodiceRegionaleMedicoMMG", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CognomeNomeMedicoMMG", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CodiceFiscaleMedicoMMG", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("DataSceltaMedicoMMG", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("CodiceRegioneASLAssistenza", DataHelper.ToNonNullableType(typeof(int?)));
            table.Columns.Add("CodiceASLAssistenza", DataHelper.ToNonNullableType(typeof(int?)));
            table.Columns.Add("DataInizioAssistenza", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("DataScadenzaAssistenza", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("DataTerminazioneAssistenza", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("CodiceDistrettoASLResidenza", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("Telefono1", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("Telefono2", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("Telefono3", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("CodiceMotivoTerminazione", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("DescrizioneMotivoTerminazione", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("MotivoTerminazioneIndicaMorte", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("IdRegionalePersona", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("IdMaster", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("IdVariazioneRecordAnagrafico", DataHelper.ToNonNullableType(typeof(long?)));
            table.Columns.Add("IdVincenteFusione", DataHelper.ToNonNullableType(typeof(long?)));
            table.Columns.Add("TimestampFusione", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("Annullato", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("UtenteInserimento", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("FonteInserimento", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("TimestampInserimento", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("UtenteUltimaModifica", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("FonteUltimaModifica", DataHelper.ToNonNullableType(typeof(string)));
            table.Columns.Add("TimestampUltimaModifica", DataHelper.ToNonNullableType(typeof(DateTime?)));
            table.Columns.Add("TimestampUltimaSincronizzX1V1", DataHelper.ToNonNullableType(typeof(DateTime?)));
            // Each patient gives one row; a fresh row from NewRow already has this table's schema.
            foreach (X1V1Patient patient in patientList)
            {
                DataRow row = table.NewRow();
                // Each value goes through DataHelper.NullToDBNullValue before being stored, and
                // the column names repeat the schema above.
                row["IdPersona"] = DataHelper.NullToDBNullValue(patient.IdPersona);
                row["PosizioneAssistenziale"] = DataHelper.NullToDBNullValue(patient.PosizioneAssistenziale);
                row["TesseraSanitaria"] = DataHelper.NullToDBNullValue(patient.TesseraSanitaria);
                row["CodiceFiscale"] = DataHelper.NullToDBNullValue(patient.CodiceFiscale);
                row["Cognome"] = DataHelper.NullToDBNullValue(patient.Cognome);
                row["Nome"] = DataHelper.NullToDBNullValue(patient.Nome);
                row["Sesso"] = DataHelper.NullToDBNullValue(patient.Sesso);
                row["DataNascita"] = DataHelper.NullToDBNullValue(patient.DataNascita);
                row["DataDecesso"] = DataHelper.NullToDBNullValue(patient.DataDecesso);
                row["DataImmigrazione"] = DataHelper.NullToDBNullValue(patient.DataImmigrazione);
                // Place codes are read from the nested Comune objects, mirroring how
                // FromDataTableToX1V1PatientList stores them.
                row["CodiceInternoComuneNascita"] = DataHelper.NullToDBNullValue(patient.ComuneNascita.CodiceInternoComune);
                row["CodiceInternoNazionalita"] = DataHelper.NullToDBNullValue(patient.CodiceInternoNazionalita);
                row["CodiceInternoComResidenza"] = DataHelper.NullToDBNullValue(patient.ComuneResidenza.CodiceInternoComune);
                row["IndirizzoResidenza"] = DataHelper.NullToDBNullValue(patient.IndirizzoResidenza);
                row["CapResidenza"] = DataHelper.NullToDBNullValue(patient.CapResidenza);
                row["CodiceZonaSubcomResidenza"] = DataHelper.NullToDBNullValue(patient.CodiceZonaSubcomResidenza);
                row["DataDecorrenzaResidenza"] = DataHelper.NullToDBNullValue(patient.DataDecorrenzaResidenza);
                row["CodiceRegioneASLResidenza"] = DataHelper.NullToDBNullValue(patient.CodiceRegioneASLResidenza);
                row["CodiceASLResidenza"] = DataHelper.NullToDBNullValue(patient.CodiceASLResidenza);
                row["CodiceDistrettoASLAssistenza"] = DataHelper.NullToDBNullValue(patient.CodiceDistrettoASLAssistenza);
                row["CodiceInternoComDomicilio"] = DataHelper.NullToDBNullValue(patient.ComuneDomicilio.CodiceInternoComune);
                row["IndirizzoDomicilio"] = DataHelper.NullToDBNullValue(patient.IndirizzoDomicilio);
                row["CapDomicilio"] = DataHelper.NullToDBNullValue(patient.CapDomicilio);
                row["CodiceZonaSubcomDomicilio"] = DataHelper.NullToDBNullValue(patient.CodiceZonaSubcomDomicilio);
                row["CodiceMedicoMMG"] = DataHelper.NullToDBNullValue(patient.CodiceMedicoMMG);
                row["CodiceRegionaleMedicoMMG"] = DataHelper.NullToDBNullValue(patient.CodiceRegionaleMedicoMMG);
                row["CognomeNomeMedicoMMG"] = DataHelper.NullToDBNullValue(patient.CognomeNomeMedicoMMG);
                row["CodiceFiscaleMedicoMMG"] = DataHelper.NullToDBNullValue(patient.CodiceFiscaleMedicoMMG);
                row["DataSceltaMedicoMMG"] = DataHelper.NullToDBNullValue(patient.DataSceltaMedicoMMG);
                row["CodiceRegioneASLAssistenza"] = DataHelper.NullToDBNullValue(patient.CodiceRegioneASLAssistenza);
                row["CodiceASLAssistenza"] = DataHelper.NullToDBNullValue(patient.CodiceASLAssistenza);
                row["DataInizioAssistenza"] = DataHelper.NullToDBNullValue(patient.DataInizioAssistenza);
                row["DataScadenzaAssistenza"] = DataHelper.NullToDBNullValue(patient.DataScadenzaAssistenza);
                row["DataTerminazioneAssistenza"] = DataHelper.NullToDBNullValue(patient.DataTerminazioneAssistenza);
                row["CodiceDistrettoASLResidenza"] = DataHelper.NullToDBNullValue(patient.CodiceDistrettoASLResidenza);
                row["Telefono1"] = DataHelper.NullToDBNullValue(patient.Telefono1);
                row["Telefono2"] = DataHelper.NullToDBNullValue(patient.Telefono2);
                row["Telefono3"] = DataHelper.NullToDBNullValue(patient.Telefono3);
                row["IdRegionalePersona"] = DataHelper.NullToDBNullValue(patient.IdRegionalePersona);
                row["IdMaster"] = DataHelper.NullToDBNullValue(patient.IdMaster);
                row["UtenteInserimento"] = DataHelper.NullToDBNullValue(patient.UtenteInserimento);
                row["FonteInserimento"] = DataHelper.NullToDBNullValue(patient.FonteInserimento);
                row["TimestampInserimento"] = DataHelper.NullToDBNullValue(patient.TimestampInserimento);
                row["UtenteUltimaModifica"] = DataHelper.NullToDBNullValue(patient.UtenteUltimaModifica);
                row["FonteUltimaModifica"] = DataHelper.NullToDBNullValue(patient.FonteUltimaModifica);
                row["TimestampUltimaModifica"] = DataHelper.NullToDBNullValue(patient.TimestampUltimaModifica);
                row["TimestampUltimaSincronizzX1V1"] = DataHelper.NullToDBNullValue(patient.TimestampUltimaSincronizzX1V1);

                // The row becomes part of the table only when added here; NewRow alone does not
                // add it.
                table.Rows.Add(row);
            }
            // An empty list gives a table with the full schema and no rows.
            return table;
        }

        #endregion
    }
}
