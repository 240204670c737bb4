/*
 * Keeps a PostgreSQL index of patients and their per-type authorizations, written through Npgsql.
 * CreateIndexTablesAsync builds the two tables, and a cascading foreign key ties each
 * authorization to its patient. The other methods insert, update, rename or delete rows, each
 * getting its connection from GetConnection, running in one transaction and reporting counts and
 * messages in an UpsertResult. Upserts overwrite a stored row only when the incoming data_upd is
 * later, and they tell inserts from updates by the system column xmax. Bulk variants stage rows in
 * a temporary table by binary COPY and merge them in one statement.
 */
using Microsoft.Extensions.Logging;
using static MilleRRS;
using Npgsql;
using NpgsqlTypes;
using System.Data;
using System.Data.Common;

namespace NewRRS
{

    /// <summary>
    /// Implements IMillePatientsIndex over one lazily opened NpgsqlConnection held in _connection,
    /// and is IDisposable so that connection can be released. Some failures are rethrown as
    /// PatientsIndexException, which carries the partial UpsertResult; others are rethrown as plain
    /// Exception.
    /// </summary>
    public class MillePatientsIndexPgSQL : IMillePatientsIndex, IDisposable
    {
        private readonly string _connectionString;
        private readonly ILogger _logger;
        /// <summary>
        /// Cached connection that GetConnection reuses while its State is Open; null until the
        /// first call.
        /// </summary>
        private NpgsqlConnection _connection;

        /// <summary>
        /// Only stores the arguments and opens no connection. The logger may be null, and
        /// CreateIndexTablesAsync checks for that before logging.
        /// </summary>
        public MillePatientsIndexPgSQL(string connectionString, ILogger _l)
        {

            _connectionString = connectionString;
            _logger = _l;
            
        }
 
        #region Tables

        /// <summary>
        /// Creates patientsIndex, its two lookup indexes and authorizationsIndex in one command
        /// inside one transaction. Every statement uses IF NOT EXISTS, so running it again on an
        /// existing schema changes nothing. Any failure is logged, recorded in the result and
        /// rethrown as PatientsIndexException. On success the returned result is empty.
        /// </summary>
        public async Task<UpsertResult> CreateIndexTablesAsync()
        {
            var result = new UpsertResult();
            try
            {
                using var connection = GetConnection();
                using var transaction = connection.BeginTransaction();

                // patientsIndex must come before authorizationsIndex, because the foreign key
                // references it. ON UPDATE CASCADE makes a rename in UpdatePatientCodiceAsync
                // carry the patient's authorizations along. ON DELETE CASCADE makes
                // DeletePatientTaskAsync remove them too. Because the key is DEFERRABLE INITIALLY
                // DEFERRED, it is checked only at commit, so within one transaction an
                // authorization may be written before its patient.
                using var cmd = new NpgsqlCommand(@"CREATE TABLE IF NOT EXISTS patientsIndex(
                        codice VARCHAR(36) NOT NULL,
                        codice_fiscale VARCHAR(16) ,
                        cognome VARCHAR(30) NOT NULL,
                        nome VARCHAR(20),
                        nascita DATE,
                        decesso DATE,
                        pa_convenzione VARCHAR(1),
                        pa_drevoca DATE,
                        userid VARCHAR(36),
                        data_upd TIMESTAMP,
                        tipo_cartella VARCHAR(1),
                        CONSTRAINT patientsIndex_pkey PRIMARY KEY(codice)
                    );

                    CREATE INDEX  IF NOT EXISTS idx_pazienti_cognome_nome ON patientsIndex(cognome, nome);
                    CREATE INDEX  IF NOT EXISTS idx_pazienti_medico ON patientsIndex(userid);
                     CREATE TABLE IF NOT EXISTS authorizationsIndex(
                        codice    VARCHAR(36) NOT NULL,
                        tipo      VARCHAR(16) ,
                        attivata  VARCHAR(1) ,
                        data_upd  TIMESTAMP,
                        CONSTRAINT authorizationsIndex_pkey PRIMARY KEY(codice,tipo),
                        CONSTRAINT fk_authorizations_patients
                            FOREIGN KEY (codice)
                            REFERENCES patientsIndex(codice)
                            ON UPDATE CASCADE
                            ON DELETE CASCADE
                        DEFERRABLE INITIALLY DEFERRED
                    );",connection, transaction);
                cmd.ExecuteNonQuery();
                // Nothing is visible to other sessions until this commit; if an exception is
                // thrown first, the transaction is disposed uncommitted.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (_logger != null)
                    _logger.LogError(ex, "Create patientsIndex failed");
                result.ErrorMessages.Add("Create patientsIndex failed " + ex.Message);
                throw new PatientsIndexException("Create patientsIndex failed", ex, result);
            }
            return result;
        }

        #endregion


        #region Patients
        /// <summary>
        /// Renames a patient's primary key from OldCodice to NewCodice. A null or empty argument
        /// returns an empty result without touching the database. UpdatedCount ends at 1 when a row
        /// matched and at 0 when none did. A statement error, for example NewCodice already
        /// belonging to another patient, is counted in ErrorCount with its message instead of being
        /// thrown.
        /// </summary>
        public async Task<UpsertResult> UpdatePatientCodiceAsync(string OldCodice,string NewCodice) {
        
            var result = new UpsertResult();
            if (string.IsNullOrEmpty(NewCodice) || string.IsNullOrEmpty(OldCodice)) return result;
            using var connection = GetConnection();
            using var transaction = connection.BeginTransaction();

            try
            {
                // xmax::text serves only as a returned column. It is never NULL, so the IsDBNull
                // check passes for every matched row.
                using var cmd = new NpgsqlCommand(@"UPDATE patientsIndex SET codice = @NewCodice WHERE codice = @OldCodice RETURNING xmax::text;", connection, transaction);
                cmd.Parameters.Add("@NewCodice", NpgsqlTypes.NpgsqlDbType.Varchar);
                cmd.Parameters.Add("@OldCodice", NpgsqlTypes.NpgsqlDbType.Varchar);
                
                    try
                    {
                        cmd.Parameters["@NewCodice"].Value =NewCodice;
                        cmd.Parameters["@OldCodice"].Value = OldCodice;

                        using var reader = cmd.ExecuteReader(CommandBehavior.Default);
                        if (reader.Read())
                        {
                            // A returned row means the old code was found and changed. No row
                            // read means no patient had OldCodice.
                            if (!reader.IsDBNull(0))
                            {
                                result.UpdatedCount++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        result.ErrorCount++;
                        result.ErrorMessages.Add($"UpdatePatientCodiceAsync: Error processing updating patient's codice: OldCodice {OldCodice}  NewCodice {NewCodice} : {ex.Message}");
                    }
                

                transaction.Commit();

                return result;
            }
            catch (Exception ex)
            {
                // Reached when something outside the inner try fails, such as the Commit itself.
                // The rename is undone and rethrown together with the partial result.
                transaction.Rollback();
                result.ErrorMessages.Add("UpdatePatientCodiceAsync failed: " + ex.Message);
                throw new PatientsIndexException("Failed to UpdatePatientCodiceAsync patients", ex, result);
            }
        }
        /// <summary>
        /// Inserts or updates patients with one statement per row and tags every row with the given
        /// userid. A null or empty list returns an empty result. The command and its parameters are
        /// built once, and only their values are reassigned for each patient. When the stored
        /// data_upd is not older than the incoming one, the update is skipped and no row returns,
        /// so that patient is counted neither as inserted nor as updated.
        /// </summary>
        public async Task<UpsertResult> UpsertPatientsAsync(List<PatientData> patientsList, string userid)
        {
            var result = new UpsertResult();
            if (patientsList == null || patientsList.Count == 0)
                return result;

            using var connection = GetConnection();
            using var transaction = connection.BeginTransaction();

            try
            {
                // The WHERE on DO UPDATE keeps the newer record, so with equal data_upd values
                // nothing changes. tipo_cartella is neither written nor updated, so an existing
                // value survives and a new row gets NULL.
                using var cmd = new NpgsqlCommand(@"
                    INSERT INTO patientsIndex (
                        codice, codice_fiscale, cognome, nome, 
                        nascita, decesso, pa_convenzione, pa_drevoca, data_upd, userid
                    ) VALUES (
                        @codice, @codiceFiscale, @cognome, @nome, 
                        @nascita, @decesso, @paconvenzione, @paDrevoca, @dataUpd, @userid
                    )
                    ON CONFLICT (codice) DO UPDATE SET
                        codice_fiscale = EXCLUDED.codice_fiscale,
                        cognome = EXCLUDED.cognome,
                        nome = EXCLUDED.nome,
                        nascita = EXCLUDED.nascita,
                        decesso = EXCLUDED.decesso,
                        pa_convenzione = EXCLUDED.pa_convenzione,
                        pa_drevoca = EXCLUDED.pa_drevoca,
                        data_upd = EXCLUDED.data_upd,
                        userid = EXCLUDED.userid
                    WHERE patientsIndex.data_upd < EXCLUDED.data_upd
                    RETURNING xmax::text;", connection, transaction);

                cmd.Parameters.Add("@codice", NpgsqlTypes.NpgsqlDbType.Varchar);
                cmd.Parameters.Add("@codiceFiscale", NpgsqlTypes.NpgsqlDbType.Varchar);
                cmd.Parameters.Add("@cognome", NpgsqlTypes.NpgsqlDbType.Varchar);
                cmd.Parameters.Add("@nome", NpgsqlTypes.NpgsqlDbType.Varchar);
                cmd.Parameters.Add("@nascita", NpgsqlTypes.NpgsqlDbType.Date);
                cmd.Parameters.Add("@decesso", NpgsqlTypes.NpgsqlDbType.Date);
                cmd.Parameters.Add("@paconvenzione", NpgsqlTypes.NpgsqlDbType.Varchar);
                cmd.Parameters.Add("@paDrevoca", NpgsqlTypes.NpgsqlDbType.Date);
                cmd.Parameters.Add("@dataUpd", NpgsqlTypes.NpgsqlDbType.Timestamp);
                cmd.Parameters.Add("@userid", NpgsqlTypes.NpgsqlDbType.Varchar);

                foreach (var p in patientsList)
                {
                    // A failed row is only counted and logged, then rolled back to its savepoint
                    // so later rows and the final Commit can still succeed.
                    try
                    {
                        // The savepoint is set again before every row, so the rollback in the
                        // catch undoes only the failing patient's statement.
                        transaction.Save("patient_row");
                        cmd.Parameters["@codice"].Value = p.Codice;
                        cmd.Parameters["@codiceFiscale"].Value = (object?)p.CodiceFiscale ?? DBNull.Value;
                        cmd.Parameters["@cognome"].Value = p.Cognome;
                        cmd.Parameters["@nome"].Value = (object?)p.Nome ?? DBNull.Value;

                   
                        // A date equal to DateTime's default value is written as NULL rather than
                        // as a date; see IsValidDate.
                        cmd.Parameters["@nascita"].Value = IsValidDate(p.Nascita) ? (object)p.Nascita : DBNull.Value;
                        cmd.Parameters["@decesso"].Value = IsValidDate(p.Decesso) ? (object)p.Decesso : DBNull.Value;
                    
                        cmd.Parameters["@paconvenzione"].Value = p.PaConvenzione;
                        cmd.Parameters["@paDrevoca"].Value = IsValidDate(p.PaDrevoca) ? (object)p.PaDrevoca : DBNull.Value;
                        cmd.Parameters["@dataUpd"].Value = p.DataUpd;
                        cmd.Parameters["@userid"].Value = userid;

                        using var reader = cmd.ExecuteReader(CommandBehavior.Default);
                        if (reader.Read())
                        {
                            // PostgreSQL returns xmax 0 for a row version created by INSERT, and a
                            // transaction id when ON CONFLICT updated an existing row. That
                            // difference is what separates the two counters.
                            switch(reader[0].ToString())
                            {
                                case "0":
                                    result.InsertedCount++;
                                    break;
                                default:
                                    result.UpdatedCount++;
                                    break;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Rolling back to the savepoint clears the error state PostgreSQL puts on
                        // the transaction, so the next row's statement can run.
                        transaction.Rollback("patient_row");
                        result.ErrorCount++;
                        result.ErrorMessages.Add($"Error processing patient {p.Codice} {p.CodiceFiscale} : {ex.Message}");
                    }
                }

                transaction.Commit();

                return result;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                // Everything was rolled back, so ErrorCount is set to the whole list size,
                // replacing any per-row count, and the exception carries this result.
                result.ErrorCount = patientsList.Count;
                result.ErrorMessages.Add("Batch failed: " + ex.Message);
                throw new PatientsIndexException("Failed to upsert patients", ex, result);
            }
        }

        /// <summary>
        /// Same effect as UpsertPatientsAsync, done in three steps on one transaction: create a
        /// temp table shaped like patientsIndex, stream all patients into it with binary COPY, then
        /// merge with one INSERT ... ON CONFLICT that also counts inserts and updates. There is no
        /// per-row recovery, so one bad row fails the whole batch. Two staged rows with the same
        /// codice also fail it, because ON CONFLICT DO UPDATE cannot touch one row twice in a
        /// command. A failed batch is rolled back and reported with ErrorCount equal to the list
        /// size.
        /// </summary>
        public async Task<UpsertResult> BulkUpsertPatientsAsync(List<PatientData> patientsList,string userid)
        {
            var result = new UpsertResult();
            if (patientsList == null || patientsList.Count == 0)
                return result;

            using var connection = GetConnection();
            using var transaction = connection.BeginTransaction();

            try
            {
                // LIKE copies the column list and order of patientsIndex, which the later SELECT *
                // relies on to line up with the target. ON COMMIT DROP removes the table at
                // commit, so the next call can reuse the fixed name.
                using var tempCmd = new NpgsqlCommand(
                    "CREATE TEMP TABLE temp_pazienti (LIKE patientsIndex INCLUDING DEFAULTS) ON COMMIT DROP",
                    connection, transaction);
                tempCmd.ExecuteNonQuery();

                // The COPY column list leaves out tipo_cartella, so that column is NULL in every
                // staged row.
                using (var importer = connection.BeginBinaryImport(
                    "COPY temp_pazienti (  codice, codice_fiscale, cognome, nome,  nascita, decesso, pa_convenzione, pa_drevoca, data_upd, userid) FROM STDIN (FORMAT BINARY)"))
                {

                    foreach (var paziente in patientsList)
                    {
                        
                        // Values must follow the COPY column list exactly, with one Write per
                        // column for each row.
                        importer.StartRow();
                        importer.Write(paziente.Codice);
                        importer.Write(paziente.CodiceFiscale ?? (object)DBNull.Value);
                        importer.Write(paziente.Cognome);
                        importer.Write(paziente.Nome ?? (object)DBNull.Value);
                        // The explicit Date type lets both a NULL and a DateTime go out as a date
                        // column. Default dates become NULL, as in the per-row upsert.
                        if (!IsValidDate(paziente.Nascita))
                            importer.Write(DBNull.Value, NpgsqlTypes.NpgsqlDbType.Date);
                        else
                            importer.Write(paziente.Nascita, NpgsqlTypes.NpgsqlDbType.Date);

                        if (!IsValidDate(paziente.Decesso))
                            importer.Write(DBNull.Value, NpgsqlTypes.NpgsqlDbType.Date);
                        else
                            importer.Write(paziente.Decesso, NpgsqlTypes.NpgsqlDbType.Date);


                        importer.Write(paziente.PaConvenzione ?? (object)DBNull.Value);

                        if (!IsValidDate(paziente.PaDrevoca))
                            importer.Write(DBNull.Value, NpgsqlTypes.NpgsqlDbType.Date);
                        else
                            importer.Write(paziente.PaDrevoca, NpgsqlTypes.NpgsqlDbType.Date);

                        // Written as Timestamp to match the column, so the time part reaches the
                        // data_upd comparison in the merge.
                        importer.Write(paziente.DataUpd,NpgsqlTypes.NpgsqlDbType.Timestamp);
                        importer.Write(userid ?? (object)DBNull.Value);

                    }

                    // Complete finishes the COPY; disposing the importer without it would cancel
                    // the import.
                    importer.Complete();
                }

                // The CTE returns one xmax for each inserted or updated row, and rows skipped by
                // the data_upd condition return nothing. COUNT ignores the NULLs that CASE without
                // ELSE produces, so each column counts only its own case. For example, 5 staged
                // rows with 3 new codici, 1 newer than its stored row and 1 older give inserted 3
                // and updated 1. tipo_cartella is not in the SET list, so updated rows keep their
                // value.
                using var upsertCmd = new NpgsqlCommand(@"
                    WITH upserted AS (
                        INSERT INTO patientsIndex 
                        SELECT * FROM temp_pazienti
                        ON CONFLICT (codice) DO UPDATE SET
                            codice_fiscale = EXCLUDED.codice_fiscale,
                            cognome = EXCLUDED.cognome,
                            nome = EXCLUDED.nome,
                            nascita = EXCLUDED.nascita,
                            decesso = EXCLUDED.decesso,
                            pa_drevoca = EXCLUDED.pa_drevoca,
                            pa_convenzione = EXCLUDED.pa_convenzione,
                            data_upd = EXCLUDED.data_upd,
                            userid = EXCLUDED.userid
                        WHERE patientsIndex.data_upd < EXCLUDED.data_upd
                        RETURNING xmax::text
                    )
                    SELECT 
                        COUNT(CASE WHEN xmax = '0' THEN 1 END) AS inserted,
                        COUNT(CASE WHEN xmax <> '0' THEN 1 END) AS updated
                    FROM upserted", connection, transaction);

                // An aggregate query always yields one row, so both counts are read even when
                // nothing changed.
                using var reader = upsertCmd.ExecuteReader(CommandBehavior.Default);
                if (reader.Read())
                {
                    result.InsertedCount = reader.GetInt32(0);
                    result.UpdatedCount = reader.GetInt32(1);
                }

                transaction.Commit();

                return result;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                result.ErrorCount = patientsList.Count;
                result.ErrorMessages.Add("Bulk operation failed: " + ex.Message);
                throw new PatientsIndexException("Failed to bulk upsert patients", ex, result);
            }
        }
        #endregion

        #region Authorizations
        /// <summary>
        /// Deletes one authorization identified by codice and tipo, and returns an empty result at
        /// once if either is null or empty. A missing row is not an error, and the number of
        /// deleted rows is not reported. A statement error is recorded in the result. A failure
        /// outside the inner try is rethrown as a plain Exception without the result.
        /// </summary>
        public async Task<UpsertResult> DeleteAuthorizationAsync(string codice, string tipo)
        {
            var result = new UpsertResult();
            if (string.IsNullOrEmpty(codice) || string.IsNullOrEmpty(tipo)) return result;
            using var connection = GetConnection();
            using var transaction = connection.BeginTransaction();

            try
            {
                using var cmd = new NpgsqlCommand(@"DELETE FROM authorizationsIndex WHERE codice = @codice AND tipo = @tipo", connection, transaction);
                cmd.Parameters.Add("@codice", NpgsqlTypes.NpgsqlDbType.Varchar);
                cmd.Parameters.Add("@tipo", NpgsqlTypes.NpgsqlDbType.Varchar);
                try
                {
                    cmd.Parameters["@codice"].Value = codice;
                    cmd.Parameters["@tipo"].Value = tipo;

                    cmd.ExecuteNonQuery();
                    
                }
                catch (Exception ex)
                {
                    result.ErrorCount++;
                    result.ErrorMessages.Add($"Error deleting authorization: Codice='{codice}' Tipo='{tipo}': {ex.Message}");
                }
                
                transaction.Commit();
                return result;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new Exception("Failed to delete authorizations", ex);
            }
        }

        /// <summary>
        /// Deletes a patient by codice. When userid is given, the row is deleted only if it also
        /// belongs to that userid, so a mismatched user deletes nothing. With an empty userid the
        /// row goes whoever owns it. The foreign key's ON DELETE CASCADE removes the patient's
        /// authorizations as well. A null or empty codice returns an empty result.
        /// </summary>
        public async Task<UpsertResult> DeletePatientTaskAsync(string codice,string userid)
        {
            var result = new UpsertResult();
            if (string.IsNullOrEmpty(codice)) return result;
            using var connection = GetConnection();
            using var transaction = connection.BeginTransaction();

            try
            {
                var query = "DELETE FROM patientsIndex WHERE codice = @codice;" ;
                if (!string.IsNullOrEmpty(userid))
                    query = "DELETE FROM patientsIndex WHERE codice = @codice AND userid = @userid;";

                using var cmd = new NpgsqlCommand(query, connection, transaction);
                cmd.Parameters.Add("@codice", NpgsqlTypes.NpgsqlDbType.Varchar);
                try
                {
                    cmd.Parameters["@codice"].Value = codice;
                    // @userid is added only together with the query text that references it, which
                    // keeps the two in step.
                    if(!string.IsNullOrEmpty(userid))
                        cmd.Parameters.Add("@userid", NpgsqlTypes.NpgsqlDbType.Varchar).Value = userid;

                    cmd.ExecuteNonQuery();

                }
                catch (Exception ex)
                {
                    result.ErrorCount++;
                    result.ErrorMessages.Add($"Error deleting patient: Codice='{codice}': {ex.Message}");
                }

                transaction.Commit();
                return result;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new Exception("Failed to delete patient", ex);
            }
        }


        /// <summary>
        /// Per-row upsert of authorizations keyed by (codice, tipo). It counts inserts and updates
        /// through xmax as UpsertPatientsAsync does, and it skips rows whose stored data_upd is not
        /// older than the incoming one. A null or empty list returns an empty result. The outer
        /// failure path rethrows a plain Exception, so the result built there does not reach the
        /// caller.
        /// </summary>
        public async Task<UpsertResult> UpsertAuthorizationAsync(List<PrivacyData> privacyDataList)
        {
            var result = new UpsertResult();
            if (privacyDataList == null || privacyDataList.Count == 0)
                return result;

            using var connection = GetConnection();
            using var transaction = connection.BeginTransaction();

            try
            {
                using var cmd = new NpgsqlCommand(@"
                INSERT INTO authorizationsIndex (
                    codice, tipo, attivata, data_upd
                ) VALUES (
                    @codice, @tipo, @attivata, @data_upd
                )
                ON CONFLICT (codice, tipo) DO UPDATE SET
                    attivata = EXCLUDED.attivata,
                    data_upd = EXCLUDED.data_upd
                WHERE authorizationsIndex.data_upd < EXCLUDED.data_upd
                RETURNING xmax::text;", connection, transaction);

                cmd.Parameters.Add("@codice", NpgsqlTypes.NpgsqlDbType.Varchar);
                cmd.Parameters.Add("@tipo", NpgsqlTypes.NpgsqlDbType.Varchar);
                cmd.Parameters.Add("@attivata", NpgsqlTypes.NpgsqlDbType.Varchar);
                // data_upd is sent as a timestamp, so the time part is kept and a later update on
                // the same day replaces an earlier one.
                cmd.Parameters.Add("@data_upd", NpgsqlTypes.NpgsqlDbType.Timestamp);
                                             

                foreach (var privacyData in privacyDataList)
                {
                    try
                    {
                        cmd.Parameters["@codice"].Value = privacyData.Codice;
                        cmd.Parameters["@tipo"].Value = privacyData.Tipo;
                        cmd.Parameters["@attivata"].Value = privacyData.Attivata;
                        cmd.Parameters["@data_upd"].Value = privacyData.DataUpd;
                    

                        using var reader = cmd.ExecuteReader(CommandBehavior.Default);
                        if (reader.Read())
                        {
                            // As in UpsertPatientsAsync, '0' means the row was inserted and any
                            // other xmax means an existing row was updated.
                            switch (reader[0].ToString())
                            {
                                case "0":
                                    result.InsertedCount++;
                                    break;
                                default:
                                    result.UpdatedCount++;
                                    break;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        result.ErrorCount++;
                        result.ErrorMessages.Add($"Error processing authorization {privacyData.Codice} {privacyData.Tipo}: {ex.Message}");
                    }
                }

                transaction.Commit();
                return result;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                result.ErrorCount = privacyDataList.Count;
                result.ErrorMessages.Add("Batch failed: " + ex.Message);
                throw new Exception("Failed to upsert authorizations", ex);
            }
        }

        
        /// <summary>
        /// Bulk counterpart of UpsertAuthorizationAsync: it stages all rows in a temp table copied
        /// from authorizationsIndex by binary COPY, then merges them with one statement whose
        /// counts fill the result. Any failure rolls back the entire batch and is rethrown as a
        /// plain Exception.
        /// </summary>
        public async Task<UpsertResult> BulkUpsertAuthorizationAsync(List<PrivacyData> privacyDataList)
        {
            var result = new UpsertResult();
            if (privacyDataList == null || privacyDataList.Count == 0)
                return result;

            using var connection = GetConnection();
            using var transaction = connection.BeginTransaction();

            try
            {
                // As with temp_pazienti, LIKE fixes the column order that SELECT * depends on, and
                // ON COMMIT DROP frees the name for the next call.
                using var tempCmd = new NpgsqlCommand(
                    @"CREATE TEMP TABLE temp_autorizzazioni (LIKE authorizationsIndex INCLUDING DEFAULTS) ON COMMIT DROP",
                    connection, transaction);
                tempCmd.ExecuteNonQuery();

                using (var importer = connection.BeginBinaryImport(
                    @"COPY temp_autorizzazioni (codice, tipo, attivata, data_upd) FROM STDIN (FORMAT BINARY)"))
                {
                   foreach (var privacyData in privacyDataList)
                    {
                        importer.StartRow();
                        // The four values follow the COPY column list. With no explicit type
                        // given, Npgsql picks each PostgreSQL type from the value's .NET type.
                        importer.Write(privacyData.Codice);
                        importer.Write(privacyData.Tipo);
                        importer.Write(privacyData.Attivata);
                        importer.Write(privacyData.DataUpd);
                    }

                    importer.Complete();
                }

                // Counting works as in BulkUpsertPatientsAsync. Because the foreign key is
                // deferred, a codice with no patient is rejected only at Commit, and then the
                // whole batch fails.
                using var upsertCmd = new NpgsqlCommand(@"
                WITH upserted AS (
                    INSERT INTO authorizationsIndex 
                    SELECT * FROM temp_autorizzazioni
                    ON CONFLICT (codice, tipo) DO UPDATE SET
                        attivata = EXCLUDED.attivata,
                        data_upd = EXCLUDED.data_upd
                    WHERE authorizationsIndex.data_upd < EXCLUDED.data_upd
                    RETURNING xmax::text
                )
                SELECT 
                    COUNT(CASE WHEN xmax = '0' THEN 1 END) AS inserted,
                    COUNT(CASE WHEN xmax <> '0' THEN 1 END) AS updated
                FROM upserted", connection, transaction);

                using var reader = upsertCmd.ExecuteReader(CommandBehavior.Default);
                if (reader.Read())
                {
                    result.InsertedCount = reader.GetInt32(0);
                    result.UpdatedCount = reader.GetInt32(1);
                }

                transaction.Commit();
                return result;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                result.ErrorCount = privacyDataList.Count;
                result.ErrorMessages.Add("Bulk operation failed: " + ex.Message);
                throw new Exception("Failed to bulk upsert authorizations", ex);
            }
        }
        #endregion

        /// <summary>
        /// Only DateTime's default value is rejected, since the two range checks hold for every
        /// DateTime. Callers write NULL instead of a date when this returns false.
        /// </summary>
        private bool IsValidDate(DateTime date)
        {
            return date != default &&
                   date >= DateTime.MinValue &&
                   date <= DateTime.MaxValue;
        }

        /// <summary>
        /// Returns the cached connection while it is open, otherwise creates and opens a new one
        /// and stores it in _connection. Callers wrap the result in using, which disposes it when
        /// their method ends. The next call therefore finds it no longer open and opens a fresh
        /// one.
        /// </summary>
        private NpgsqlConnection GetConnection()
        {
            if (_connection?.State == System.Data.ConnectionState.Open)
                return _connection;

            _connection = new NpgsqlConnection(_connectionString);
            _connection.Open();
            return _connection;
        }

        /// <summary>
        /// Releases the cached connection, if one was ever opened.
        /// </summary>
        public void Dispose()
        {
            _connection?.Dispose();
        }

        /// <summary>
        /// Thrown by CreateIndexTablesAsync and by the patient insert, update and rename methods.
        /// Through PartialResult, callers can still read the counts and messages gathered before
        /// the failure.
        /// </summary>
        public class PatientsIndexException : Exception
        {
            public UpsertResult PartialResult { get; }

            public PatientsIndexException(string message, Exception innerException, UpsertResult partialResult)
                : base(message, innerException)
            {
                PartialResult = partialResult;
            }
        }
    }
}
