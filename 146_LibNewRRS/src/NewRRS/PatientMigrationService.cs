/*
 * Copies the patients linked to one user, selected by that user's fiscal-code value, from a
 * PostgreSQL source into a target index, one batch at a time. MigratePatientsAsync runs the loop.
 * On each pass, GetPatientsBatch reads the rows ordered by code that come after the last code
 * already seen. That batch is upserted through the repository. GetAuthorizationsForPatients then
 * reads the authorization rows for the same codes, and those are upserted too. Two ref values
 * carry state between passes: the last code read and the user id found in the rows.
 */
using MilleRRS;
using Npgsql;
using NpgsqlTypes;
using System.Data;
using System.Net.Http.Headers;
using System.Text;
using System.Net.Http.Json;
using NewRRS.Interfaces;
using Microsoft.Extensions.Logging;
using System.Text.Json;

namespace NewRRS
{
    public class PatientMigrationService
    {
        /// <summary>
        /// Set only by the string constructor, and read only by GetConnection when it has to build
        /// a new connection.
        /// </summary>
        private readonly string _sourceConnectionString;
        private readonly IMillePatientsIndex _targetRepository;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds either the connection passed to the first constructor or the one GetConnection
        /// last opened, and is reused while it stays open.
        /// </summary>
        NpgsqlConnection _connection;

        public PatientMigrationService(NpgsqlConnection sourceConnection,
            IMillePatientsIndex targetRepository,
            ILogger _l)
        {
            _connection = sourceConnection;
            _targetRepository = targetRepository;
            _logger = _l;
        }

        public PatientMigrationService(string sourceConnectionString,
            IMillePatientsIndex targetRepository,
            ILogger _l)
        {
            _sourceConnectionString = sourceConnectionString;
            _targetRepository = targetRepository;
            _logger = _l;
        }

        /// <summary>
        /// Returns the held connection when it is open. Otherwise it replaces it with a new
        /// connection built from the connection string and opens it synchronously before returning.
        /// </summary>
        private NpgsqlConnection GetConnection()
        {
            if (_connection?.State == ConnectionState.Open)
            {
                return _connection;
            }

            _connection = new NpgsqlConnection(_sourceConnectionString);
            _connection.Open();
            return _connection;
        }

        /// <summary>
        /// Migra i pazienti da Gadget2 a Typesense in batch
        /// </summary>
        public async Task<MigrationResult> MigratePatientsAsync(
              string user_CF,
              int? batchSize = null)
        {
            var result = new MigrationResult
            {
            };

            // Disposing at the end of the using block closes the connection that GetConnection
            // built from the connection string; a connection given to the constructor stays open.
            var sourceConn = GetConnection();
            using (_sourceConnectionString != null ? sourceConn : null)
            {
                var hasMoreData = true;
                // Keeps the last non-null user id read from any batch. If no row carries one, the
                // result gets an empty string.
                var userid = "";
                // Null means the first page, so no code filter is applied.
                string lastProcessedCode = null;

                while (hasMoreData)
                {
                    // Offset is always null. Paging relies on lastProcessedCode, which
                    // GetPatientsBatch advances by ref.
                    var patientsBatch = GetPatientsBatch(user_CF, sourceConn, ref userid, ref lastProcessedCode, batchSize, null );

                    // Example: with batchSize 500, a full batch of 500 rows triggers another pass
                    // and a batch of 320 ends the loop. With no batchSize, no LIMIT is added,
                    // every row comes back at once and the loop stops after that single pass.
                    if (patientsBatch.Count > 0)
                    {
                        // Upsert batch su Typesense
                        var batchResult = await _targetRepository.BulkUpsertPatientsAsync(patientsBatch, userid);

                        // Only the patient upsert counts are added to the result. Authorization
                        // counts are only logged.
                        result.Merge(batchResult);

                        _logger.LogDebug(user_CF + " " +
                                $"Processed batch, patients indexed: {patientsBatch.Count}. " +
                                $"Inserted: {batchResult.InsertedCount}, " +
                                $"Updated: {batchResult.UpdatedCount}.");

                        // Runs on the same connection after the patient upsert. The default empty
                        // onMemory makes it read the plain autorizzazioni table.
                        var privacyDataList = GetAuthorizationsForPatients(patientsBatch, sourceConn);
                        if (privacyDataList.Count > 0)
                        {
                            var batchPrivacyResult = await _targetRepository.BulkUpsertAuthorizationAsync(privacyDataList);
                            _logger.LogDebug(user_CF + " " +
                                $"Processed batch, authorizations indexed: {privacyDataList.Count}. " +
                                $"Inserted: {batchPrivacyResult.InsertedCount}, " +
                                $"Updated: {batchPrivacyResult.UpdatedCount}.");
                        }

                        // Continua se abbiamo ricevuto un batch completo
                        hasMoreData = batchSize.HasValue &&
                                     patientsBatch.Count == batchSize.Value;
                    }
                    else
                    {
                        // An empty batch ends the loop, and this includes a first pass that finds
                        // no patients.
                        hasMoreData = false;
                    }
                }

                // Copied out of the local so the caller gets the user id resolved from the source
                // rows.
                result.userid = userid;
            }

            return result;
        }

        /// <summary>
        /// Recupera le autorizzazioni dei pazienti di un batch per il loro caricamento su typesense.
        /// </summary>
        /// <param name="patients">
        /// Lista di pazienti di cui recuperare le autorizzazioni</param>
        /// <param name="connection">
        /// Connessione a Gadget Server</param>
        /// <param name="onMemory">
        /// Valorizzare con (' on memory') per utilizzare la memory della connessione alla tabella mirror
        /// </param>
        public List<PrivacyData> GetAuthorizationsForPatients(
            List<PatientData> patients,
            NpgsqlConnection connection,
            string onMemory = "")
        {
            // Null or empty input returns an empty list without running a query.
            var results = new List<PrivacyData>();

            if (patients == null || patients.Count == 0)
                return results;

            // Converti la lista di pazienti in un array di codici
            var patientCodes = patients.Select(p => p.Codice).ToArray();

            // Query con ANY per passare l'array di codici
            using (var command = new NpgsqlCommand(
                @"SELECT codice, tipo, attivata, data_upd
                  FROM autorizzazioni" + onMemory + @" 
                  WHERE codice = ANY(@patientCodes) and tipo IN ('esterni', 'titolare', 'collaboratori', 'consenso_aft')",
                connection))
            {
                // Sends all codes as one varchar array parameter, so ANY matches the whole batch
                // in a single round trip.
                command.Parameters.AddWithValue("patientCodes", NpgsqlDbType.Array | NpgsqlDbType.Varchar, patientCodes);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Codice, tipo and attivata are read without null checks, so the query
                        // expects them to be non-null. A missing data_upd becomes
                        // DateTime.MinValue.
                        var privacyData = new PrivacyData
                        {
                            Codice = reader.GetString(0),
                            Tipo = reader.GetString(1),
                            Attivata = reader.GetString(2),
                            DataUpd = reader.IsDBNull(3) ? DateTime.MinValue : reader.GetDateTime(3),
                        };
                        results.Add(privacyData);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Recupera un batch di pazienti dal database Gadget2
        /// </summary>
        private List<PatientData> GetPatientsBatch(
            string userid_CF,
            NpgsqlConnection connection,
            ref string userid,
            ref string lastProcessedCode,
            int? maxRecords = null,
            int? offset = null)
        {
            var patients = new List<PatientData>();

            // Keeps only patients whose nos_002 row points, through pa_medi, to a user with the
            // given fiscal code. GREATEST returns the newer of the two update stamps, and
            // PostgreSQL skips a NULL argument there.
            var query = new StringBuilder(@"SELECT 
                                                p.codice,
                                                p.codice_fiscale,
                                                p.cognome,
                                                p.nome,
                                                p.nascita,
                                                p.decesso,
                                                p.pa_convenzione,
                                                n.pa_drevoca,
                                                n.pa_medi,
                                                GREATEST(p.data_upd, n.data_upd) as data_upd
                                            FROM pazienti p
                                            JOIN nos_002 n ON p.codice = n.codice
                                            JOIN users u ON u.userid = n.pa_medi
                                            WHERE u.ut_cf = @userid_CF");
            // Aggiungi condizione per riprendere dopo l'ultimo codice processato
            if (!string.IsNullOrEmpty(lastProcessedCode))
            {
                // The keyset condition uses the same column and ordering as ORDER BY, so each page
                // begins right after the previous page's last code.
                query.Append(" AND p.codice > @lastProcessedCode");
            }
            query.Append(" ORDER BY p.codice");
         
            // The clauses are added only when a value is given, and the matching parameters are
            // bound below under the same conditions.
            if (offset.HasValue)
                query.Append(" OFFSET @offset");

            if (maxRecords.HasValue)
                query.Append(" LIMIT @limit");
            using (var command = new NpgsqlCommand(query.ToString(), connection))
            {
                // Aggiungi parametro userid ID
                command.Parameters.AddWithValue("userid_CF", userid_CF);

                if (offset.HasValue)
                    command.Parameters.AddWithValue("offset", offset.Value);
                if (maxRecords.HasValue)
                    command.Parameters.AddWithValue("limit", maxRecords.Value);
                if (!string.IsNullOrEmpty(lastProcessedCode))
                {
                    command.Parameters.AddWithValue("lastProcessedCode", lastProcessedCode);
                }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Overwritten on every row that has a pa_medi value, so the value after
                        // the loop comes from the last such row. A NULL leaves the previous value
                        // in place.
                        userid = reader.IsDBNull(8) ? userid : reader.GetString(8);
                        // Codice, cognome and data_upd are read without null checks. Missing dates
                        // become DateTime.MinValue and missing texts become null.
                        var patient = new PatientData
                        {
                            Codice = reader.GetString(0),
                            CodiceFiscale = reader.IsDBNull(1) ? null : reader.GetString(1),
                            Cognome = reader.GetString(2),
                            Nome = reader.IsDBNull(3) ? null : reader.GetString(3),
                            Nascita = reader.IsDBNull(4) ? DateTime.MinValue : reader.GetDateTime(4),
                            Decesso = reader.IsDBNull(5)? DateTime.MinValue : reader.GetDateTime(5),
                            PaConvenzione = reader.IsDBNull(6) ? null : reader.GetString(6),
                            PaDrevoca = reader.IsDBNull(7) ? DateTime.MinValue : reader.GetDateTime(7),
                            DataUpd = reader.GetDateTime(9)
                        };

                        // Because the rows arrive ordered by code, the last assignment holds the
                        // highest code. Example: codes A1, A2, A3 make the next query filter on
                        // codice > 'A3'.
                        patients.Add(patient);
                        // Assegna l'ultimo codice processato
                        lastProcessedCode = patient.Codice;
                    }
                }
            }

            return patients;
        }
    }

    /// <summary>
    /// Risultato della migrazione
    /// </summary>
    public class MigrationResult : UpsertResult
    {
        /// <summary>
        /// Filled by MigratePatientsAsync with the user id read from the source rows.
        /// </summary>
        public string userid;

        /// <summary>
        /// Counts errors along with inserts and updates. Example: 10 inserted, 4 updated and 1
        /// error give 15.
        /// </summary>
        public int TotalProcessed => InsertedCount+UpdatedCount+ErrorCount;

        /// <summary>
        /// Adds another result's counters and error messages into this one, so calling it once per
        /// batch builds running totals for the whole migration.
        /// </summary>
        public void Merge(UpsertResult other)
        {
            InsertedCount += other.InsertedCount;
            UpdatedCount += other.UpdatedCount;
            ErrorCount += other.ErrorCount;
            ErrorMessages.AddRange(other.ErrorMessages);
        }
    }
}
