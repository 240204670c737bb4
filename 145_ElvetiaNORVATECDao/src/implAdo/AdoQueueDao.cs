/*
 * Stores and queries the rows of the app_queue table. Each row is a QueueRow that holds one queued
 * prescription request with its sender, receiver, status and print flags. The file also runs a
 * patient search over the pazienti table and one lookup in a note table. Every public method
 * builds its own SQL text, binds its values as named parameters through DbManager.AddParameter,
 * and takes a fresh connection from DbManager.GetDatabaseConnection inside a using block. Reads
 * pass their DbDataReader to GetList or GetSingleRow, which build each QueueRow with NewRow, and
 * full-row writes bind their columns through AddParameters. The only state shared between calls is
 * the connection string and the provider name, and the provider name also switches a few SQL
 * fragments between SQLite and PostgreSQL syntax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;


using Beans;
using QueueRow = Elvetia.NORVATEC.Model.QueueRow;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;
using Elvetia.NORVATEC.Model;
using Elvetia.NORVATEC.Dao;

using log4net;

namespace Elvetia.NORVATEC.Dao.implAdo
{
    /// <summary>
    /// L'implementazione delle operazioni di persistenza per le richieste in coda (del singleton appRequest)
    /// </summary>
    internal class AdoQueueDao : IQueueDao, IDisposable
    {
        /// <summary>
        /// One logger shared by every instance. Most catch blocks log here and then rethrow. The
        /// count methods, GeNotaAifa and the two status getters log or swallow the error and return
        /// a default value instead.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(AdoQueueDao));
        /// <summary>
        /// stringa di connessione al DB dell'applicativo
        /// </summary>
        protected string _connectionString = string.Empty;
        /// <summary>
        /// il tipo di accesso al DB
        /// </summary>
        protected string _providerName = string.Empty;

        /// <summary>
        /// Stringa di connessione al db inizializzata dall'app.config, se non viene passato un parametro di connessione nel costruttore 
        /// </summary>
        public string ConnectionString { get => _connectionString; set => _connectionString = value; }
        /// <summary>
        /// Provider name inizializzato dall'app.config, se non viene passato un parametro di connessione nel costruttore
        /// </summary>
        public string ProviderName { get => _providerName; set => _providerName = value; }

        /// <summary>
        /// Costruttore: esegue l'accesso al DB con i parametri passati al costruttore
        /// </summary>
        public AdoQueueDao(string serverip, string database, string uid, string pwd, string port)
        {
            // Builds a semicolon-separated key=value connection string from the five arguments,
            // each inserted exactly as passed. Example: serverip "db", database "q", uid "u", pwd
            // "p" and port "5432" give "Server=db;UID=u;PWD=p;Database=q;Port=5432".
            _connectionString = "Server=" + serverip + ";UID=" + uid + ";PWD=" + pwd + ";Database=" + database + ";Port=" + port;
            // The provider is fixed to Npgsql here. Only a later assignment of ProviderName can
            // select the SQLite branches in the large GetList and in FindAllQueueRow.
            this._providerName = "Npgsql";
        }

        /// <summary>
        /// Costruttore di default: compone la connection string a partire dai dati del backend globale, se presenti
        /// </summary>
        public AdoQueueDao()
        {
            // When no global backend is configured, the connection string stays empty while the
            // provider is still set below, so ConnectionString must be assigned before any query.
            if(Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd != null)
            {
                // Uses the same key layout as the five-argument constructor, taking host, user,
                // password, database name and port from the global backend.
                _connectionString = "Server=" + Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd.HostName + ";UID=" + Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd.UserName + ";PWD=" + Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd.UserPassword + ";Database=" + Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd.DataBaseName + ";Port="+ Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd.PortNumber;
            }
            this._providerName = "Npgsql";
        }

        /// <summary>
        /// Nothing to release: the instance holds only two strings, and each method disposes the
        /// connection it opens itself.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Aggiorna un record in dababase con i dati del queueRow passato come paramentro
        /// </summary>
        /// <param name="queueRow">record da cui prendere i dati per l'update</param>
        QueueRow IQueueDao.Update(QueueRow queueRow, Dictionary<string, System.Data.DbType> columns)
        {
            // Writes only the columns named in columns, binds each one with the DbType given for
            // it, and finds the row by queueRow.Id parsed as a Guid. This method has no try/catch,
            // unlike the other writes, so a failure reaches the caller without being logged.
            using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
            {
                using (DbCommand command = connection.CreateCommand())
                {
                    // sets collects 'name = @name ' pairs separated by ', '. Example: if the
                    // dictionary yields status and then note, sets becomes 'status = @status ,
                    // note = @note ' and the statement is 'UPDATE app_queue SET status = @status ,
                    // note = @note WHERE id = @id'. columns therefore needs at least one entry to
                    // produce a complete SET clause.
                    string sets = string.Empty;
                    // Each column's value is the one AddParameters stores for it from queueRow.
                    DbCommand values = connection.CreateCommand();
                    // The scratch command is filled with the full parameter set only so that the
                    // loop can read each column's value by name; it is never executed. Calling
                    // AddParameters here also turns a null DataExt on queueRow into an empty
                    // string.
                    AddParameters(values, queueRow, false);
                    foreach (KeyValuePair<string, System.Data.DbType> column in columns)
                    {
                        // Column names go into the SQL text itself, so each key must match the
                        // CheckColumnName identifier pattern. A key that fails throws
                        // ArgumentException before anything is executed.
                        CheckColumnName(column.Key);
                        sets += (sets.Length > 0 ? ", " : "") + column.Key + " = @" + column.Key + " ";
                        // Each key must be one of the parameter names AddParameters binds, such as
                        // status or note. The value comes from the scratch command and the DbType
                        // from the dictionary, so the type used here can differ from the one
                        // AddParameters chose.
                        DbManager.AddParameter(command, "@" + column.Key, column.Value, values.Parameters["@" + column.Key].Value);
                    }

                    // new Guid throws FormatException when queueRow.Id is not in a Guid format,
                    // and this happens before any SQL runs.
                    DbManager.AddParameter(command, "@id", System.Data.DbType.Guid, new Guid(queueRow.Id));
                    string sql = "UPDATE app_queue SET " + sets + "WHERE id = @id";

                    command.CommandText = sql;
                    command.CommandType = System.Data.CommandType.Text;
                    command.Prepare();

                    // Zero matched rows (an unknown id) and more than one matched row both throw.
                    // On success the caller's own object is returned, not a row read back from the
                    // database.
                    if (command.ExecuteNonQuery() != 1)
                        throw new Exception("Errore nel salvataggio");
                    else
                        return queueRow;
                }
            }
        }

        /// <summary>
        /// Aggiorna un record in dababase con i dati del queueRow passato come paramentro
        /// </summary>
        /// <param name="queueRow">record da cui prendere i dati per l'update</param>
        public void Update(QueueRow queueRow, string propertyName)
        {
            // A null row or an empty Id is rejected before any database access.
            if ((queueRow == null) || (String.IsNullOrEmpty(queueRow.Id)))
                throw new ArgumentNullException();

            try
            {
                string id = queueRow.Id;
                // Reads the stored row first so that only propertyName changes. The other columns
                // are rewritten with their current database values, not with whatever queueRow
                // holds.
                QueueRow tmp = FindById(id);
                // When no row has this id, update stays false and the method returns without
                // writing and without throwing.
                bool update = tmp != null;

                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    if (update)
                    {
                        // Copies the single named property from the caller's object onto the
                        // freshly read row. propertyName is passed as given to GetPropertyValue
                        // and SetPropertyValue.
                        tmp.SetPropertyValue(propertyName, queueRow.GetPropertyValue(propertyName));
                        using (DbCommand command = connection.CreateCommand())
                        {
                            // Rewrites all 21 data columns from tmp and picks the row by @id. Each
                            // placeholder name matches a parameter that AddParameters creates.
                            string sql = "UPDATE app_queue SET data_ext = @data_ext, data_int = @data_int, print_buffer = @print_buffer, patient_id = @patient_id, prescription_id = @prescription_id, status = @status, iup = @iup, nre = @nre, note = @note, dataset_version = @dataset_version, project_name = @project_name, date_upd = @date_upd, time_last = @time_last, concessoSSN = @concessoSSN, titolareCF = @titolareCF, titolareNome = @titolareNome, printed = @printed, printed_by_sender = @printed_by_sender, sender_id = @sender_id, receiver_id = @receiver_id, info = @info WHERE id = @id";

                            // generateId false keeps tmp's own Id, which came from the database,
                            // so the WHERE clause targets the row just read.
                            AddParameters(command, tmp, false);

                            command.CommandText = sql;
                            command.CommandType = System.Data.CommandType.Text;

                            command.Prepare();
                            // Any count other than one, such as zero when the row disappeared
                            // between the read and this write, throws and is logged below together
                            // with the id.
                            if (command.ExecuteNonQuery() != 1)
                                throw new Exception("Errore nell'aggiornamento della riga");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The guard at the top ensures queueRow.Id is non-empty, so building this message
                // needs no extra null check.
                logger.Error(string.Format("Errore nell'aggiornamento della riga con id {0}", queueRow.Id.ToString()), e);
                throw e;
            }
        }

        /// <summary>
        /// Aggiorna un record in dababase con i dati del queueRow passato come paramentro
        /// </summary>
        /// <param name="queueRow">record da cui prendere i dati per l'update</param>
        public void Update(QueueRow queueRow)
        {
            if ((queueRow == null) || (String.IsNullOrEmpty(queueRow.Id)))
                throw new ArgumentNullException();

            try
            {

                // Overwrites every data column of the stored row with queueRow's values. Unlike
                // the propertyName overload, it does not read the row first, so any field the
                // caller left unset is written exactly as it stands.
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "UPDATE app_queue SET data_ext = @data_ext, data_int = @data_int, print_buffer = @print_buffer, patient_id = @patient_id, prescription_id = @prescription_id, status = @status, iup = @iup, nre = @nre, note = @note, dataset_version = @dataset_version, project_name = @project_name, date_upd = @date_upd, time_last = @time_last, concessoSSN = @concessoSSN, titolareCF = @titolareCF, titolareNome = @titolareNome, printed = @printed, printed_by_sender = @printed_by_sender, sender_id = @sender_id, receiver_id = @receiver_id, info = @info WHERE id = @id";

                        // Binds all 22 parameters from queueRow using its own Id. A null DataExt
                        // on queueRow becomes an empty string as a side effect.
                        AddParameters(command, queueRow, false);

                        command.CommandText = sql;
                        command.CommandType = System.Data.CommandType.Text;

                        command.Prepare();
                        // A missing row is reported by this throw. The propertyName overload, by
                        // contrast, skips a missing row without error.
                        if (command.ExecuteNonQuery() != 1)
                            throw new Exception("Errore nell'aggiornamento della riga");
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nell'aggiornamento della riga con id {0}", queueRow.Id.ToString()), e);
                throw e;
            }
        }

        /// <summary>
        /// Verifica l'esistenza di uno specifico queue_row per una prescrizione. Se esiste la riga viene aggiornata,
        /// altrimenti viene aggiunta!
        /// </summary>
        /// <param name="queueRow">record da cui verficare anche l'esistenza del prescriptionId</param>
        /// <returns></returns>
        public QueueRow Push(QueueRow queueRow)
        {
            // Push is an upsert keyed on the row's Id. The guard requires a non-empty Id, and that
            // same Id is used for both the existence check and the insert.
            if ((queueRow == null) || (String.IsNullOrEmpty(queueRow.Id)))
                throw new ArgumentNullException();

            try
            {
                // The existence check runs on its own connection before the write connection below
                // is taken.
                bool hasRows = PrescriptionHasRow(queueRow.Id);

                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    if (hasRows)
                    {
                        using (DbCommand command = connection.CreateCommand())
                        {
                            // Same statement as Update(QueueRow): every data column of the
                            // existing row is overwritten from queueRow.
                            string sql = "UPDATE app_queue SET data_ext = @data_ext, data_int = @data_int, print_buffer = @print_buffer, patient_id = @patient_id, prescription_id = @prescription_id, status = @status, iup = @iup, nre = @nre, note = @note, dataset_version = @dataset_version, project_name = @project_name, date_upd = @date_upd, time_last = @time_last, concessoSSN = @concessoSSN, titolareCF = @titolareCF, titolareNome = @titolareNome, printed = @printed, printed_by_sender = @printed_by_sender, sender_id = @sender_id, receiver_id = @receiver_id, info = @info WHERE id = @id";

                            AddParameters(command, queueRow, false);

                            command.CommandText = sql;
                            command.CommandType = System.Data.CommandType.Text;

                            command.Prepare();
                            if (command.ExecuteNonQuery() != 1)
                                throw new Exception("Errore nel salvataggio dell'utente");
                            else
                                return queueRow;
                        }
                    }
                    else
                    {
                        using (DbCommand command = connection.CreateCommand())
                        {
                            // Inserts all 22 columns, id included. The column list and the VALUES
                            // placeholders follow the names AddParameters binds.
                            string sql = "INSERT INTO app_queue (id, data_ext, data_int, print_buffer, patient_id, prescription_id, status, iup, nre, note, dataset_version, project_name, date_upd, time_last, concessoSSN, titolareCF, titolareNome, printed, printed_by_sender, sender_id, receiver_id, info) VALUES (@id, @data_ext, @data_int, @print_buffer, @patient_id, @prescription_id, @status, @iup, @nre, @note, @dataset_version, @project_name, @date_upd, @time_last, @concessoSSN, @titolareCF, @titolareNome, @printed, @printed_by_sender, @sender_id, @receiver_id, @info)";

                            // The guard at the top has already rejected a null Id, so this flag is
                            // false here. The new row keeps the caller's Id, which must therefore
                            // parse as a Guid.
                            AddParameters(command, queueRow, queueRow.Id == null);

                            command.CommandText = sql;
                            command.CommandType = System.Data.CommandType.Text;

                            command.Prepare();
                            // Both branches return the caller's object unchanged when exactly one
                            // row is written, and throw otherwise.
                            if (command.ExecuteNonQuery() != 1)
                                throw new Exception("Errore nel salvataggio dell'utente");
                            else
                                return queueRow;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel push della riga con id {0}", queueRow.Id.ToString()), e);
                throw e;
            }
        }

        /// <summary>
        /// Cancella dalla coda la richiesta con l'id id
        /// </summary>
        /// <param name="id">richiesta da cancellare</param>
        public bool Discard(string id)
        {
            // An empty id is rejected here. A non-Guid id throws FormatException inside the try
            // and is logged and rethrown.
            if (string.IsNullOrEmpty(id))
                throw new ArgumentNullException();

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "DELETE FROM app_queue WHERE id = @id";

                        DbManager.AddParameter(command, "@id", System.Data.DbType.Guid, new Guid(id));
                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        // When no row has this id the method returns false rather than throwing.
                        if (command.ExecuteNonQuery() == 1)
                            return true;
                        else
                            return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Only the id goes into the log entry; the exception object is not passed to the
                // logger here.
                logger.Error(string.Format("Errore nella cancellazione della queueRow con id {0}", id.ToString()));
                throw e;
            }
        }

        /// <summary>
        /// Metodo per annullare la prescrizione!
        /// </summary>
        /// <param name="prescription_id"></param>
        /// <param name="patient_id"></param>
        /// <param name="note"></param>
        /// <returns></returns>
        public bool Delete(string prescription_id, string patient_id, string note)
        {
            // Marks matching rows with status 3 and the given note instead of deleting them, so
            // the rows remain visible to any query that does not filter on status.
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // Rows are matched by prescription_id and patient_id together, not by id,
                        // so one call can update several rows.
                        string sql = "UPDATE app_queue set STATUS = 3, note = @note  WHERE prescription_id = @prescription_id and patient_id = @patient_id";

                        DbManager.AddParameter(command, "@prescription_id", System.Data.DbType.String, prescription_id);
                        DbManager.AddParameter(command, "@patient_id", System.Data.DbType.String, patient_id);
                        DbManager.AddParameter(command, "@note", System.Data.DbType.String, note);
                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        // Returns true only when exactly one row was updated. Zero matches and two
                        // or more matches both return false; with two or more, the update has
                        // already been applied.
                        if (command.ExecuteNonQuery() == 1)
                            return true;
                        else
                            return false;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nella cancellazione della queueRow con prescription_id {0}", prescription_id));
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la lista delle righe della ricetta con lo stato e il sender passati, con l'opzione 'mostra solo di oggi'
        /// </summary>
        /// <param name="Today">se true analizza solo le prescrizioni di oggi, altrimenti tutte</param>
        /// <param name="status">lo stato delle prescrizioni</param>
        /// <param name="senderIdMw">l'id MedicoweBiz del dottore che ha creato la prescrizione</param>
        /// <param name="projectName">nome del progetto (es. DEMAT)</param>
        /// <returns></returns>
        public List<QueueRow> GetListBySender(bool Today, PrescriptionStatus status, IdMwUser senderIdMw, string projectName)
        {
            try
            {
                // Selects rows sent by senderIdMw. When Today is true it also returns that
                // sender's rows in any other status whose date_upd falls on the database's current
                // date.
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = string.Empty;

                        if (Today)
                        {
                            // Example: with status 1 and Today true, the result holds every row of
                            // this sender with status 1 from any date, plus rows in any other
                            // status updated today. The date test compares date parts only,
                            // ignoring the time.
                            sql = "SELECT * FROM app_queue WHERE (sender_id = @senderId) " 
                                  + "AND ((status = @status) OR ((status <> @status AND DATE(date_upd) = DATE('NOW'))))"; 
                        }
                        else
                        {
                            sql = "SELECT * FROM app_queue WHERE (sender_id = @senderId) "
                                  + "AND (status = @status)"; 
                        }

                        // The project filter is optional; a null or empty projectName keeps rows
                        // of every project.
                        if (!string.IsNullOrEmpty(projectName))
                        {
                            sql += " AND (project_name= @project_name)";
                            DbManager.AddParameter(command, "@project_name", System.Data.DbType.String, projectName);
                        }

                        // senderIdMw has no guard, so a null argument fails when IdStr is read;
                        // that exception is caught, logged and rethrown.
                        DbManager.AddParameter(command, "@senderId", System.Data.DbType.String, senderIdMw.IdStr);
                        // Status is bound as its integer value, the same int that NewRow reads
                        // back.
                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the status appears in the log entry; the sender and project are not
                // included.
                logger.Error(string.Format("Errore nel caricamento della lista di queuerow con stato {0}", status), e);
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la lista delle righe della ricetta con gli stati e i receiver passati, con l'opzione 'mostra solo di oggi'
        /// </summary>
        /// <param name="Today">se true analizza solo le prescrizioni di oggi, altrimenti tutte</param>
        /// <param name="status">gli stati delle prescrizioni</param>
        /// <param name="receiverIdMw">gli id MedicoweBiz dei destinatari</param>
        /// <param name="projectName">nome del progetto (es. DEMAT)</param>
        /// <returns></returns>
        public List<QueueRow> GetList(bool Today, List<PrescriptionStatus> status, List<IdMwUser> receiverIdMw, string projectName, string patient_id, int printedStatus, int mounthBefore, int limit)
        {
            try
            { 
                // Every filter is optional and is appended only when its argument calls for it.
                // Each piece checks whether the text still ends in WHERE to decide whether it
                // needs a leading AND, so any subset of filters combines correctly.
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = string.Empty;
                        // The starting text ends in WHERE, and that suffix is the marker the later
                        // steps test for.
                        sql = " SELECT * FROM app_queue WHERE";
                        // Receivers are ORed inside one parenthesised group, so a row qualifies if
                        // it belongs to any listed receiver. receiverIdMw must not be null,
                        // because Count is read without a guard.
                        if (receiverIdMw.Count > 0)
                        {
                            if (sql.EndsWith("WHERE"))
                                sql += " (";
                            else
                                sql += " AND (";
                            
                            // Each receiver gets its own three-digit parameter. Example with two
                            // receivers: '((receiver_id = @receiver_id_000) OR (receiver_id =
                            // @receiver_id_001) )'.
                            for (int i = 0; i <= receiverIdMw.Count - 1; i++)
                            {
                                sql += "(receiver_id = @receiver_id_";
                                sql += i.ToString("000");
                                sql += ")";
                                DbManager.AddParameter(command, "@receiver_id_" + i.ToString("000"), System.Data.DbType.String, receiverIdMw[i].IdStr);
                                // OR follows every item except the last, so a single receiver
                                // produces no OR.
                                if(receiverIdMw.Count > 1 && i < receiverIdMw.Count - 1)
                                    sql += " OR ";
                            }
                            
                            sql += " )";
                        }

                        // Statuses form a second ORed group, joined to the receiver group with
                        // AND. status must not be null either.
                        if (status.Count > 0)
                        {
                            if (sql.EndsWith("WHERE"))
                                sql += " (";
                            else
                                sql += " AND (";
                           
                            // Status parameters use two-digit numbers (@status_00, @status_01, …)
                            // under their own prefix, so they never share a name with the receiver
                            // parameters.
                            for (int i = 0; i <= status.Count - 1; i++)
                            {
                                sql += "(status = @status_";
                                sql += i.ToString("00");
                                sql += ")";
                                DbManager.AddParameter(command, "@status_" + i.ToString("00"), System.Data.DbType.Int32, (int)status[i]);
                                if (status.Count > 1 && i < status.Count - 1)
                                    sql += " OR ";
                            }
                           
                            sql += " )";
                        }

                        // Here Today restricts the result to rows updated on the database's
                        // current date, as a plain AND condition. In the other overloads, Today
                        // adds rows instead.
                        if (Today)
                        {
                            if (sql.EndsWith("WHERE"))
                                sql += " (DATE(date_upd) = DATE('NOW'))";
                            else
                                sql += " AND (DATE(date_upd) = DATE('NOW'))";
                        }

                        // The age limit applies only when Today is false and mounthBefore is zero
                        // or more; a negative value turns it off. The value is compared with a
                        // difference in days: for example, 30 keeps rows whose date_upd is at most
                        // 30 days before today.
                        if (!Today && mounthBefore >= 0)
                        {
                            // The SQLite branch subtracts julianday values, which gives days. Any
                            // other provider name gets PostgreSQL date casts, where subtracting
                            // two dates gives a whole number of days.
                            if (_providerName == "System.Data.SQLite")
                            {
                                if (sql.EndsWith("WHERE"))
                                    sql += " ((julianday(DATE('NOW')) - julianday(date_upd)) <= @mounthBefore)";
                                else
                                    sql += " AND ((julianday(DATE('NOW')) - julianday(date_upd)) <= @mounthBefore)";
                            }
                            else
                            {
                                if (sql.EndsWith("WHERE"))
                                    sql += " ((DATE('NOW')::date - date_upd::date) <= @mounthBefore)";
                                else
                                    sql += " AND ((DATE('NOW')::date - date_upd::date) <= @mounthBefore)";
                            }

                            // A single @mounthBefore parameter serves both syntax branches,
                            // because their placeholder name is the same.
                            DbManager.AddParameter(command, "@mounthBefore", System.Data.DbType.Int32, mounthBefore);
                        }

                        // A null or empty projectName leaves rows of every project in the result.
                        if (!string.IsNullOrEmpty(projectName))
                        {
                            if (sql.EndsWith("WHERE"))
                                sql += "  (project_name= @project_name)";
                            else
                                sql += "  AND (project_name= @project_name)";
                            DbManager.AddParameter(command, "@project_name", System.Data.DbType.String, projectName);
                        }

                        if (!string.IsNullOrEmpty(patient_id))
                        {
                            // Alcune ricette potrebbero avere l'id del paziente nel formato ESA:
                            // si cerca quindi sia con l'id in formato NUMERIC(22) sia con quello in formato ESA
                            string patient_id_string = (patient_id.Length == 22 ? patient_id : Utility.GenericUtils.esa2string(patient_id));
                            // An id that is already 22 characters long is used unchanged as the
                            // first form; only other lengths go through esa2string. The second
                            // form comes from ConvertToHexIfNeeded with the same target length of
                            // 22.
                            string patient_id_esa = Utility.Tools.ConvertToHexIfNeeded(patient_id, 22);
                            if (sql.EndsWith("WHERE"))
                                sql += "  ((patient_id = @patient_id_string) OR (patient_id = @patient_id_esa))";
                            else
                                sql += "  AND ((patient_id = @patient_id_string) OR (patient_id = @patient_id_esa))";
                            // The two forms are bound as separate parameters, so the OR matches a
                            // row stored under either one.
                            DbManager.AddParameter(command, "@patient_id_string", System.Data.DbType.String, patient_id_string);
                            DbManager.AddParameter(command, "@patient_id_esa", System.Data.DbType.String, patient_id_esa);
                        }

                        // Only printedStatus 1 adds a filter, keeping printed rows. Zero or any
                        // other value returns printed and unprinted rows alike.
                        if (printedStatus == 1)
                        {
                            if (sql.EndsWith("WHERE"))
                                sql += " (printed = @printed";
                            else
                                sql += " AND (printed = @printed";
                           
                            sql += ")";
                            DbManager.AddParameter(command, "@printed", System.Data.DbType.Boolean, true);
                        }

                        // Rows come back grouped by ascending status, with the newest date_upd
                        // first within each status.
                        sql += " ORDER BY status ASC, date_upd DESC";

                       // A limit above zero caps the row count after sorting. Zero or a negative
                       // value returns every match.
                       if (limit > 0)
                            sql += " LIMIT " + limit.ToString();

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista di queuerow."), e);
                throw e;
            }
        }


        /// <summary>
        /// Conta quante prescrizioni in sospeso (escluso il farmacista corrente) sono presenti per il farmacista corrente
        /// </summary>
        /// <param name="receiverIdMw"></param>
        /// <returns></returns>
        public int GetWaitingPrescriptionFromReceiver(IdMwUser receiverIdMw)
        {
            // Counts rows with status 0 or 1 addressed to this receiver. It skips rows the
            // receiver sent to itself and rows whose data_ext contains the text SAASPE. Any
            // failure is logged and 0 is returned, so callers cannot tell an error from an empty
            // queue.
            int count = 0;
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // The same @receiverId parameter serves both the receiver match and the
                        // sender exclusion.
                        string sql = "SELECT COUNT(*) FROM app_queue WHERE ((status = 0) OR (status = 1)) AND receiver_id = @receiverId " +
                            " AND sender_id <> @receiverId AND not data_ext like '%SAASPE%'";

                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        // COUNT(*) can come back as a 64-bit value depending on the provider.
                        // Convert.ToInt32 accepts it as long as the count fits in an int.
                        count = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error((string.Format("Errore nel caricamento della lista di queuerow con receiverId {0}", receiverIdMw.IdStr)), e);
            }
            return count;
        }

        /// <summary>
        /// Ritorna la lista delle righe della ricetta con lo stato e il receiver passati, escluse quelle inviate dal receiver stesso
        /// </summary>
        /// <param name="status">lo stato delle prescrizioni</param>
        /// <param name="receiverIdMw">l'id MedicoweBiz del destinatario</param>
        /// <returns></returns>
        public List<QueueRow> GetWaitingPrescriptionListFromSecretary(PrescriptionStatus status, IdMwUser receiverIdMw)
        {
            try
            {
                // Returns rows addressed to receiverIdMw in the given status, excluding rows sent
                // by that receiver and rows whose data_ext contains SAASPE. It applies the same
                // conditions that GetWaitingPrescriptionFromSecretary counts.
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = string.Empty;

                        sql = "SELECT * FROM app_queue WHERE status = @status AND receiver_id = @receiverId" +
                               " AND sender_id <> @receiverId AND not data_ext like '%SAASPE%'";

                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);
                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista di queuerow con stato {0}", status), e);
                throw e;
            }
        }

        /// <summary>
        /// Returns the first row whose fieldName column equals fieldValue, or null when none does.
        /// The name is checked by CheckColumnName inside GetList. The query has no ORDER BY, so
        /// when several rows match, which one comes first depends on the database.
        /// </summary>
        public QueueRow SelectSingleByField(string fieldName, string fieldValue, System.Data.DbType fieldType)
        {
            if (fieldName == null || fieldName.Equals(""))
                throw new ArgumentNullException();

            try
            {
                List<QueueRow> list = GetList(fieldName, fieldValue, fieldType);
                if (list.Count >= 1)
                    return list[0];

                return null;
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista queuerow con {0} {1}", fieldName, fieldValue), e);
                throw e;
            }
        }

        /// <summary>
        /// Cerca il record della richiesta con l'id passato come parametro
        /// </summary>
        /// <param name="id">id del record ricercato</param>
        public QueueRow FindById(string id)
        {
            // Returns null rather than throwing when no row has the id. GetPrescriptionStatus and
            // GetPrescriptionPrintedStatus depend on that null. A non-Guid id throws
            // FormatException, which is logged and rethrown.
            if (string.IsNullOrEmpty(id))
                throw new ArgumentNullException();

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "SELECT * FROM app_queue WHERE id = @id";

                        DbManager.AddParameter(command, "@id", System.Data.DbType.Guid, new Guid(id));

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            // Only the first record is mapped; GetSingleRow leaves any further
                            // ones unread.
                            return GetSingleRow(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della queuerow con id {0}", id), e);
                throw e;
            }
        }

        /// <summary>
        /// Cerca i record delle richieste con gli id passati come parametro
        /// </summary>
        /// <param name="idList">id dei record ricercati</param>
        public IList<QueueRow> FindAllQueueRow(List<string> idList)
        {
            // An empty list is refused because it would leave the IN (…) list with nothing in it.
            if (idList == null || idList.Count == 0)
                throw new ArgumentNullException();

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string parameters = string.Empty;
                        // Adds one parameter per id, named @id0, @id1, and so on, with commas
                        // between them but not after the last. Example for three ids: 'WHERE id in
                        // ( @id0,@id1,@id2 )'.
                        for (int i = 0; i < idList.Count; i++)
                        {
                            string curParam = "@id" + i.ToString();
                            parameters += curParam;

                            if (i != idList.Count - 1)
                                parameters += ",";

                            // For SQLite the ids are bound as strings. For any other provider they
                            // are bound with the Guid DbType, still passing the string value to
                            // DbManager.AddParameter.
                            if (_providerName == "System.Data.SQLite")
                                DbManager.AddParameter(command, curParam, System.Data.DbType.String, idList[i]);
                            else
                                DbManager.AddParameter(command, curParam, System.Data.DbType.Guid, idList[i]);
                        }

                        string sql = "SELECT * FROM app_queue WHERE id in ( " + parameters + " )";

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            // Duplicate ids in idList match their row only once, since IN tests
                            // membership. Rows come back in database order, not in list order.
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della queuerow con Id {0}", idList.ToString()), e);
                throw e;
            }
        }

        /// <summary>
        /// Cerca la lista di righe con prescrizioni passate in lista e paziente specificato
        /// </summary>
        /// <param name="prescriptionList"></param>
        /// <param name="patientId"></param>
        /// <returns></returns>
        public IList<QueueRow> FindAllQueueRow(List<string> prescriptionList, string patientId)
        {
            // An empty prescription list and an empty patient id are both refused before any query
            // runs.
            if (prescriptionList == null || prescriptionList.Count == 0)
                throw new ArgumentNullException();

            if (String.IsNullOrEmpty(patientId))
                throw new ArgumentNullException();

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string parameters = string.Empty;
                        // Prescriptions are bound as @prescription0, @prescription1, and so on.
                        // The patient parameter is added after the loop under its own name.
                        for (int i = 0; i < prescriptionList.Count; i++)
                        {
                            string curParam = "@prescription" + i.ToString();
                            parameters += curParam;

                            if (i != prescriptionList.Count - 1)
                                parameters += ",";

                            DbManager.AddParameter(command, curParam, System.Data.DbType.String, prescriptionList[i]);
                        }

                        // A row must match one of the prescriptions and the patient id exactly.
                        // Unlike the patient_id filter in the large GetList, no alternative id
                        // form is tried here.
                        string sql = "SELECT * FROM app_queue WHERE prescription_id in ( " + parameters + " ) and patient_id = @patientId";
                        DbManager.AddParameter(command, "@patientId", System.Data.DbType.String, patientId);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della queuerow con prescriptionId {0} e patientId {1}", prescriptionList.ToString(), patientId), e);
                throw e;
            }
        }
        
        /// <summary>
        /// Ritorna la lista delle righe della ricetta con lo stato e il receiver passati, con l'opzione 'mostra solo di oggi'
        /// </summary>
        /// <param name="Today">se true analizza solo le prescrizioni di oggi, altrimenti tutte</param>
        /// <param name="status">lo stato delle prescrizioni</param>
        /// <param name="receiverIdMw">l'id MedicoweBiz del destinatario</param>
        /// <param name="projectName">nome del progetto (es. DEMAT)</param>
        /// <returns></returns>
        public List<QueueRow> GetList(bool Today, PrescriptionStatus status, IdMwUser receiverIdMw, string projectName)
        {
            try
            {
                // Receiver-side counterpart of GetListBySender. It returns rows addressed to
                // receiverIdMw in the given status and, when Today is true, that receiver's rows
                // in any other status updated on the current date.
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = string.Empty;

                        if (Today)
                        {
                            sql = "SELECT * FROM app_queue WHERE (receiver_id = @receiverId) " +
                                "AND ((status = @status) OR ((status <> @status AND DATE(date_upd) = DATE('NOW'))))"; 
                        }
                        else
                        {
                            sql = "SELECT * FROM app_queue WHERE (receiver_id = @receiverId) " +
                               "AND (status = @status)"; 
                        }

                        // The optional project clause is appended after either base text, so it
                        // narrows both the status rows and the today rows.
                        if (!string.IsNullOrEmpty(projectName))
                        {
                            sql += " AND (project_name= @project_name)";
                            DbManager.AddParameter(command, "@project_name", System.Data.DbType.String, projectName);
                        }

                        // receiverIdMw has no guard, so a null argument fails here and is logged
                        // and rethrown.
                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);   
                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista di queuerow con stato {0}", status), e);
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la lista delle righe della ricetta che non sono con lo stato deleted
        /// </summary>
        /// <param name="receiverIdMw">l'id MedicoweBiz del destinatario</param>
        /// <returns></returns>
        public List<QueueRow> GetNotDeletedList(IdMwUser receiverIdMw)
        {
            try
            {
                // Returns every row for this receiver whose status is not 3, across all dates and
                // projects, in database order.
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "SELECT * FROM app_queue WHERE status <> 3 AND receiver_id = @receiverId";     //3 è il codice per le prescrizioni cancellate

                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception is logged, with no receiver id in the message.
                logger.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Cancella dalla tabella tutti quei record con date dirty precedenti al daysToPreserver giorni rispetto ad oggi
        /// </summary>
        /// <param name="daysToPreserve">i giorni da preservare</param>
        public void Discard(int daysToPreserve)
        {
            try
            {
                // Purges rows whose update date falls at or before the cutoff, whatever their
                // status or project.
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // coalesce gives a row with no date_upd a fixed early date, so it falls
                        // before any realistic cutoff and is purged too.
                        string sql = "DELETE FROM app_queue WHERE (date(coalesce(date_upd,'1999-01-01')) <= @date)";

                        // The cutoff is the local current time minus daysToPreserve days, time of
                        // day included. Example: 30 deletes rows whose date_upd day is 30 or more
                        // days back, and 0 deletes everything dated today or earlier. A negative
                        // value moves the cutoff into the future.
                        DateTime dateCompare = DateTime.Now;
                        dateCompare = dateCompare.AddDays(-daysToPreserve);

                        DbManager.AddParameter(command, "@date", System.Data.DbType.DateTime, dateCompare);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        // The affected-row count is only logged; the method returns nothing.
                        int affectedRows = command.ExecuteNonQuery();

                        logger.Debug(string.Format("Cancellate con successo {0} righe", affectedRows));
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nella cancellazione delle queueRow precedenti agli ultimi {0} giorni", daysToPreserve), e);
                throw e;
            }
        }

        /// <summary>
        /// Cancella il queuerow dal database e torna true se trova e cancella la queuerow, false altrimenti
        /// </summary>
        /// <param name="queueRow">la queuerow da cancellare dal database </param>
        /// <returns></returns>
        public bool Discard(QueueRow queueRow)
        {
            // Delegates to the id overload. A row with an empty Id throws ArgumentNullException
            // there, and the result is true only when that id's row was deleted.
            if (queueRow == null)
                throw new ArgumentNullException();

            return Discard(queueRow.Id);
        }

        /// <summary>
        /// Cancella dalla tabella tutti i record con lo stato status e il mittente senderIdMw
        /// </summary>
        /// <param name="status">Lo stato delle prescrizioni da cancellare</param>
        /// <param name="senderIdMw">il mittente da cancellare</param>
        public void Discard(PrescriptionStatus status, IdMwUser senderIdMw)
        {
            try
            {
                // Removes every row of this sender in the given status, across all dates. Deleting
                // zero rows is not an error.
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "DELETE FROM app_queue WHERE status = @status AND sender_id = @senderId";

                        DbManager.AddParameter(command, "@senderId", System.Data.DbType.String, senderIdMw.IdStr);
                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        int affectedRows = command.ExecuteNonQuery();

                        logger.Debug(string.Format("Cancellate con successo {0} righe", affectedRows));
                    }
                }
            }
            catch (Exception e)
            {
                // Here the exception is appended to the message text instead of being passed as a
                // separate argument.
                logger.Error("Errore nella cancellazione delle queueRow: " + e);
                throw e;
            }
        }

        /// <summary>
        /// Ottiene la lista dei QueueRow non stampati inviati dall'utente passato
        /// </summary>
        /// <param name="currentUserIdMw">l'id del mittente</param>
        /// <param name="demat">true per le sole ricette DEMAT, false per tutte le altre</param>
        /// <returns>la lista dei queueRow corrispondenti</returns>
        public List<QueueRow> GetNotPrintedList(IdMwUser currentUserIdMw, bool demat)
        {
            try
            {
                // Returns unprinted rows sent by the current user, split by the demat flag into
                // DEMAT-project rows or rows of every other project.
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "SELECT * FROM app_queue WHERE printed = 0  AND sender_id = @current_user";
                        // A row with a NULL project_name satisfies neither '<>' nor '=' in SQL, so
                        // it appears in neither list.
                        if (!demat)
                            sql += " and project_name <> 'DEMAT'";
                        else
                            sql += " and project_name = 'DEMAT'";
                        // currentUserIdMw has no guard, so a null argument fails here and is
                        // logged and rethrown.
                        DbManager.AddParameter(command, "@current_user", System.Data.DbType.String, currentUserIdMw.IdStr);
                        
                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista di queuerow not printed per {0}", currentUserIdMw.IdStr), e);
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la lista delle righe della ricetta con lo stato e il receiver passati
        /// </summary>
        /// <param name="status">lo stato delle prescrizioni</param>
        /// <param name="receiverIdMw">l'id MedicoweBiz del destinatario</param>
        /// <returns>Lista di ricette</returns>
        public List<QueueRow> GetList(PrescriptionStatus status, IdMwUser receiverIdMw)
        {
            try
            {
                // Returns rows of one status addressed to one receiver, with no date or project
                // filter and no ordering.
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "SELECT * FROM app_queue WHERE status = @status AND receiver_id = @receiverId";

                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);
                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista di queuerow con stato {0}", status), e);
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la lista delle righe della ricetta con gli stati e il receiver passati, con l'opzione 'mostra solo di oggi'
        /// </summary>
        /// <param name="Today">se true analizza solo le prescrizioni di oggi, altrimenti tutte</param>
        /// <param name="status_1">il primo stato delle prescrizioni</param>
        /// <param name="status_2">il secondo stato delle prescrizioni</param>
        /// <param name="receiverIdMw">l'id MedicoweBiz del destinatario</param>
        /// <param name="projectName">nome del progetto (es. DEMAT)</param>
        /// <returns></returns>
        public List<QueueRow> GetList(bool Today, PrescriptionStatus status_1, PrescriptionStatus status_2, IdMwUser receiverIdMw, string projectName)
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = string.Empty;

                        // With Today, the result holds rows in either status plus the receiver's
                        // rows in any other status updated on the current date; without it, only
                        // the two statuses. Passing the same status twice behaves like a single
                        // status.
                        if (Today)
                            sql = "SELECT * FROM app_queue WHERE (receiver_id = @receiverId) AND (((status = @status_1) OR (status = @status_2)) OR (((status <> @status_1 AND status <> @status_2) AND DATE(date_upd) = DATE('NOW'))))";
                        else
                            sql = "SELECT * FROM app_queue WHERE (receiver_id = @receiverId) AND ((status = @status_1) OR (status = @status_2))";

                        if (!string.IsNullOrEmpty(projectName))
                        {
                            sql += " AND (project_name= @project_name)";
                            DbManager.AddParameter(command, "@project_name", System.Data.DbType.String, projectName);
                        }

                        // ORDER BY is appended after the optional project clause because it must
                        // follow every WHERE condition. The oldest date_upd comes first.
                        sql += " ORDER BY date_upd ASC";

                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);
                        // The two statuses get separate parameters because the Today text refers
                        // to each of them twice.
                        DbManager.AddParameter(command, "@status_1", System.Data.DbType.Int32, (int)status_1);
                        DbManager.AddParameter(command, "@status_2", System.Data.DbType.Int32, (int)status_2);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Errore nel caricamento della lista di queuerow.", e);
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la lista delle righe della ricetta con gli stati passati, con l'opzione 'mostra solo di oggi'
        /// Tutte le ricette con mittente e destinatario diversi
        /// </summary>
        /// <param name="Today">se true analizza solo le prescrizioni di oggi, altrimenti tutte</param>
        /// <param name="status_1">il primo stato delle prescrizioni</param>
        /// <param name="status_2">il secondo stato delle prescrizioni</param>
        /// <returns></returns>
        public List<QueueRow> GetList(bool Today, PrescriptionStatus status_1, PrescriptionStatus status_2)
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = string.Empty;

                        // There is no receiver filter here; instead, rows whose receiver equals
                        // their sender are excluded. A NULL sender_id or receiver_id fails the
                        // '<>' test in SQL, so those rows are excluded as well.
                        if (Today)
                            sql = "SELECT * FROM app_queue WHERE (receiver_id <> sender_id) AND (((status = @status_1) OR (status = @status_2)) OR (((status <> @status_1 AND status <> @status_2) AND DATE(date_upd) = DATE('NOW'))))";
                        else
                            sql = "SELECT * FROM app_queue WHERE (receiver_id <> sender_id) AND ((status = @status_1) OR (status = @status_2))";

                        // Ordered by oldest update first, the same order used by the
                        // receiver-specific two-status overload.
                        sql += " ORDER BY date_upd ASC";

                        DbManager.AddParameter(command, "@status_1", System.Data.DbType.Int32, (int)status_1);
                        DbManager.AddParameter(command, "@status_2", System.Data.DbType.Int32, (int)status_2);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Errore nel caricamento della lista di queuerow.", e);
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la lista delle righe della ricetta con lo stato passato 
        /// </summary>
        /// <param name="status">lo stato delle prescrizioni</param>
        /// <param name="Today">se true analizza solo le prescrizioni di oggi, altrimenti tutte</param>
        /// <returns></returns>
        public List<QueueRow> GetList(bool Today, PrescriptionStatus status)
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = string.Empty;

                        // Single-status version of the overload above. ORDER BY is written into
                        // each text because nothing is appended after it.
                        if (Today)
                            sql = "SELECT * FROM app_queue WHERE (receiver_id <> sender_id) AND ((status = @status) OR ((status <> @status AND DATE(date_upd) = DATE('NOW')))) " +
                                "ORDER BY date_upd ASC";
                        else
                            sql = "SELECT * FROM app_queue WHERE (receiver_id <> sender_id) AND (status = @status) " +
                                "ORDER BY date_upd ASC";

                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista di queuerow con stato {0}", status), e);
                throw e;
            }
        }

        /// <summary>
        /// Ottiene la lista dei queueRow associati a un determinato destinatario
        /// </summary>
        /// <param name="receiver">il destinatario</param>
        /// <returns>la lista dei queueRow corrispondenti</returns>
        public List<QueueRow> GetList(User receiver)
        {
            // A null receiver is refused here. The lookup goes through GetList(IdMwUser), which in
            // turn refuses a null IdMw.
            if (receiver == null)
                throw new ArgumentNullException();

            return GetList(receiver.IdMw);
        }

        
        /// <summary>
        /// Ottiene la lista dei QueueRow a partire dall'id passato
        /// </summary>
        /// <param name="receiverIdMw">l'id del destinatario</param>
        /// <returns>la lista dei queueRow corrispondenti</returns>
        public List<QueueRow> GetList(IdMwUser receiverIdMw)
        {
            if (receiverIdMw == null)
                throw new ArgumentNullException();

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // Returns every row addressed to the receiver, in any status and any
                        // project.
                        string sql = "SELECT * FROM app_queue WHERE receiver_id = @receiverId";

                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista di queuerow con receiverId {0}", receiverIdMw.IdStr), e);
                throw e;
            }
        }

        public List<QueueRow> GetList(string fieldName, string fieldValue, System.Data.DbType fieldType, IdMwUser receiverIdMw)
        {
            if (fieldName == null || fieldName.Equals(""))
                throw new ArgumentNullException();

            // This check runs outside the try, so an invalid name throws ArgumentException without
            // being logged.
            CheckColumnName(fieldName);

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // status = 1 is fixed in the text, so rows in any other status never
                        // match, whatever the field value.
                        string sql = "SELECT * FROM app_queue WHERE " + fieldName + " = @value and receiver_id = @receiverId and status = 1";

                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);
                        DbManager.AddParameter(command, "@value", fieldType, fieldValue);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Errore nel caricamento della lista queuerow con {0} {1}", fieldName, fieldValue), e);
                throw e;
            }
        }

        /// <summary>
        /// Cerca il record della richiesta con l'iup passato come parametro
        /// </summary>
        /// <param name="iup">iup del record ricercato</param>
        public QueueRow FindByIup(string iup)
        {
            // A null or empty iup is refused. When several rows share an iup, only the first one
            // the database returns is mapped.
            if ((iup == null) || (iup.Equals("")))
                throw new ArgumentNullException();

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "SELECT * FROM app_queue WHERE iup = @iup";

                        DbManager.AddParameter(command, "@iup", System.Data.DbType.String, iup);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetSingleRow(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Errore nel caricamento della queuerow con iup {0}", iup), e);
                throw e;
            }
        }

        /// <summary>
        /// Ottiene la tabella contenente tutti i queue_row presenti
        /// </summary>
        /// <returns>la lista dei queueRow corrispondenti</returns>
        public IList<QueueRow> FindAll()
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // Loads the whole table with no filter and no ordering, so the result
                        // grows with app_queue.
                        string sql = "SELECT * FROM app_queue";

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Errore nel caricamento della lista di queuerow", e);
                throw e;
            }
        }

        /// <summary>
        /// Conta quante prescrizioni sono presenti in attesa, per un determinato dottore
        /// </summary>
        /// <param name="status">Lo stato delle prescrizioni mostrate attivamente</param>
        /// <param name="receiverIdMw"></param>
        /// <returns></returns>
        public int GetWaitingPrescription(PrescriptionStatus status, IdMwUser receiverIdMw)
        {
            int count = 0;
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // Counts rows of the given status addressed to the receiver, skipping rows
                        // whose data_ext contains SAASPE. Unlike the secretary variant, it keeps
                        // rows the receiver sent to itself. On error it logs and returns 0.
                        string sql = "SELECT COUNT(*) FROM app_queue WHERE status = @status AND receiver_id = @receiverId" +
                            " AND not data_ext like '%SAASPE%'";

                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);
                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        // The same Convert.ToInt32 conversion as the other counts; an overflow or
                        // any other error ends in the catch and leaves count at 0.
                        count = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error((string.Format("Errore nel caricamento della lista di queuerow con receiverId {0}", receiverIdMw.IdStr)), e);
            }
            return count;
        }

        /// <summary>
        /// Conta quante prescrizioni in sospeso sono presenti per una segretaria (linkata ad un determinato farmacista)
        /// </summary>
        /// <param name="status"></param>
        /// <param name="receiverIdMw"></param>
        /// <returns></returns>
        public int GetWaitingPrescriptionFromSecretary(PrescriptionStatus status, IdMwUser receiverIdMw)
        {
            int count = 0;
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // Same count as GetWaitingPrescription, with one extra condition: the
                        // sender must differ from the receiver.
                        string sql = "SELECT COUNT(*) FROM app_queue WHERE status = @status AND receiver_id = @receiverId" +
                            " AND sender_id <> @receiverId AND not data_ext like '%SAASPE%'";

                        DbManager.AddParameter(command, "@receiverId", System.Data.DbType.String, receiverIdMw.IdStr);
                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        count = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error((string.Format("Errore nel caricamento della lista di queuerow con receiverId {0}", receiverIdMw.IdStr)), e);
            }
            return count;
        }

        /// <summary>
        /// Conta quante prescrizioni in attesa sono presenti per uno specifico mittente 
        /// (i mittenti possibili sono: SAAS esterno, medico, segreteria)
        /// </summary>
        /// <param name="status"></param>
        /// <param name="senderIdMw"></param>
        /// <returns></returns>
        public int GetPendingPrescription(PrescriptionStatus status, IdMwUser senderIdMw)
        {
            int count = 0;
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // Counts by sender rather than by receiver, and applies no data_ext or
                        // date filter.
                        string sql = "SELECT COUNT(*) FROM app_queue WHERE status = @status AND sender_id = @senderId";

                        DbManager.AddParameter(command, "@senderId", System.Data.DbType.String, senderIdMw.IdStr);
                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        count = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error((string.Format("Errore nel caricamento della lista di queuerow con senderId {0}", senderIdMw.IdStr)), e);
            }
            return count;
        }

        /// <summary>
        /// Ritorna lo stato della prescrizione della queuerow con l'id passato
        /// </summary>
        /// <param name="id">l'id della queuerow</param>
        /// <returns>il valore dello stato</returns>
        public PrescriptionStatus GetPrescriptionStatus(string id)
        {
            // CANCELLATA is the fallback for an empty id and for any failure. When no row has the
            // id, FindById returns null and reading .Status throws NullReferenceException. The
            // empty catch below turns that into CANCELLATA as well.
            PrescriptionStatus ps = PrescriptionStatus.CANCELLATA;

            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    ps = FindById(id).Status;
                }
                catch (Exception)
                { }
            }

            return ps;
        }
        /// <summary>
        /// Ritorna lo stato di stampa della prescrizione della queuerow con l'id passato
        /// </summary>
        /// <param name="id">l'id della queuerow</param>
        /// <returns>true se la prescrizione è stata stampata</returns>
        public bool GetPrescriptionPrintedStatus(string id)
        {
            // Falls back to true for an empty id, a missing row (null from FindById) or a database
            // error, because the catch below swallows every exception.
            bool result = true;

            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    result = FindById(id).Printed;
                }
                catch (Exception)
                { }
            }

            return result;
        }

        /// <summary>
        /// Cancella dalla tabella tutti quei record diversi da demat con date dirty precedenti al daysToPreserver giorni rispetto ad oggi
        /// </summary>
        /// <param name="daysToPreserve">i giorni da preservare</param>
        public void DiscardNoDematPrescriptions(int daysToPreserve)
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // Same purge rule as Discard(int), but only for rows whose project_name is
                        // not DEMAT. A NULL project_name fails '!=' in SQL, so those rows are
                        // kept.
                        string sql = "DELETE FROM app_queue WHERE ((date(coalesce(date_upd,'1999-01-01')) <= @date) AND (project_name != 'DEMAT'))";

                        // The cutoff is computed as in Discard(int): the local current time minus
                        // daysToPreserve days.
                        DateTime dateCompare = DateTime.Now;
                        dateCompare = dateCompare.AddDays(-daysToPreserve);

                        DbManager.AddParameter(command, "@date", System.Data.DbType.DateTime, dateCompare);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        int affectedRows = command.ExecuteNonQuery();

                        logger.Debug(string.Format("Cancellate con successo {0} righe", affectedRows));
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nella cancellazione delle queueRow precedenti agli ultimi {0} giorni", daysToPreserve), e);
                throw e;
            }
        }

        /// <summary>
        /// Cancella dalla tabella tutti quei record demat con stato almeno 2 e date dirty precedenti al daysToPreserver giorni rispetto ad oggi
        /// </summary>
        /// <param name="daysToPreserve">i giorni da preservare</param>
        public void DiscardDematPrescriptions(int daysToPreserve)
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // DEMAT rows are purged only when their status is 2 or higher, so rows in
                        // status 0 or 1 remain regardless of age.
                        string sql = "DELETE FROM app_queue WHERE ((date(coalesce(date_upd,'1999-01-01')) <= @date) AND (project_name = 'DEMAT') AND (status >= 2))";

                        DateTime dateCompare = DateTime.Now;
                        dateCompare = dateCompare.AddDays(-daysToPreserve);

                        DbManager.AddParameter(command, "@date", System.Data.DbType.DateTime, dateCompare);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        int affectedRows = command.ExecuteNonQuery();

                        logger.Debug(string.Format("Cancellate con successo {0} righe", affectedRows));
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nella cancellazione delle queueRow precedenti agli ultimi {0} giorni", daysToPreserve), e);
                throw e;
            }
        }
        /// <summary>
        /// Returns all rows of one status for every sender and receiver, in database order.
        /// </summary>
        public List<QueueRow> GetList(PrescriptionStatus status)
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "SELECT * FROM app_queue WHERE status = @status";

                        DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, (int)status);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista di queuerow con stato {0}", status), e);
                throw e;
            }
        }
        /// <summary>
        /// Runs the given SQL text as it is, with no parameters and no Prepare, and returns the
        /// affected-row count the provider reports. Errors are logged once and rethrown.
        /// </summary>
        public int ExecuteNonQuerySQL(string sql)
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        command.CommandType = System.Data.CommandType.Text;
                        try
                        {
                            return command.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            // This inner catch only rethrows; logging happens in the outer catch.
                            throw e;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Runs the given SQL text as it is and returns the first column of the first row, or null
        /// when there are no rows, as ADO.NET ExecuteScalar does. Unlike the typed count methods,
        /// it rethrows after logging.
        /// </summary>
        public object ExecuteScalarSQL(string sql)
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        command.CommandType = System.Data.CommandType.Text;
                        try
                        {
                            return command.ExecuteScalar();
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la nota aifa partendo dall'idNota
        /// </summary>
        /// <param name="idNota">Id Nota</param>
        /// <returns>Id Nota aifa</returns>
        public string GeNotaAifa(string idNota)
        {
            // Reads numeri_richiamo_legge from mn_v_tbl_note_prescrizione, not from app_queue. The
            // result is an empty string when no row matches or an error occurs, and null when the
            // column is NULL, so callers see three distinct outcomes.
            string notaCode = string.Empty;
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "SELECT numeri_richiamo_legge from mn_v_tbl_note_prescrizione WHERE id_nota_prescrizione = @idNota";

                        DbManager.AddParameter(command, "@idNota", System.Data.DbType.String, idNota);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                // Only the first matching row is read. The column must hold text,
                                // because it is cast to string.
                                reader.Read();
                                notaCode = reader["numeri_richiamo_legge"] is DBNull ? null : (string)reader["numeri_richiamo_legge"];
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is logged, and the exception is not rethrown.
                logger.Error(e.Message);
            }

            return notaCode;
        }

        /// <summary>
        /// Verifica che il nome di colonna passato sia un identificatore valido
        /// </summary>
        /// <param name="name">il nome della colonna</param>
        private static void CheckColumnName(string name)
        {
            // A name must start with a letter or underscore and continue with letters, digits,
            // underscores or dots. Example: 'date_upd' and 'q.status' pass, while 'status = 1'
            // fails on its spaces. A null name passes; the callers reject null before calling.
            if (name != null && !System.Text.RegularExpressions.Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_.]*$"))
                throw new ArgumentException("Nome di colonna non valido", "name");
        }

        /// <summary>
        /// Aggiunge al command i parametri ricavati dall'oggetto queueRow
        /// </summary>
        /// <param name="command">l'oggetto command a cui aggiungere i parametri</param>
        /// <param name="queueRow">l'oggetto queueRow da cui leggere i valori</param>
        /// <param name="generateId">true se si deve generare l'id, false altrimenti</param>
        private void AddParameters(DbCommand command, QueueRow queueRow, bool generateId)
        {
            // Fills the 22 named parameters shared by the full-row INSERT and UPDATE texts. Their
            // names must stay in step with the placeholders in those texts.
            if (queueRow == null || command == null)
                throw new ArgumentNullException();

            // Sender and receiver ids are stored in the IdStr form produced by IdMwUser.GetIdMw.
            // They are written as NULL when the row has no sender or no receiver.
            IdMwUser senderIdMwUser = queueRow.SenderId != null ? IdMwUser.GetIdMw(queueRow.SenderId) : null;
            IdMwUser receiverIdMwUser = queueRow.ReceiverId != null ? IdMwUser.GetIdMw(queueRow.ReceiverId) : null;
            // A missing Info is written as an empty string, not NULL.
            string info = queueRow.Info != null ? queueRow.Info : "";

            // With generateId, a fresh Guid is bound, but queueRow.Id is not updated with it.
            // Otherwise queueRow.Id must parse as a Guid, or new Guid throws FormatException.
            Guid id =     generateId ? System.Guid.NewGuid() : new Guid(queueRow.Id);
            int status =  (int)queueRow.Status;

            DbManager.AddParameter(command, "@id", System.Data.DbType.Guid, id);

            // Replaces a null DataExt on the caller's object itself, so binding the parameters
            // modifies the QueueRow.
            if (queueRow.DataExt == null)
                queueRow.DataExt = string.Empty;

            DbManager.AddParameter(command, "@data_ext", System.Data.DbType.String, queueRow.DataExt);
            DbManager.AddParameter(command, "@data_int", System.Data.DbType.String, queueRow.DataInt);
            DbManager.AddParameter(command, "@print_buffer", System.Data.DbType.String, queueRow.PrintBuffer);
            DbManager.AddParameter(command, "@patient_id", System.Data.DbType.String, queueRow.PatientId);
            DbManager.AddParameter(command, "@prescription_id", System.Data.DbType.String, queueRow.PrescriptionId);
            DbManager.AddParameter(command, "@status", System.Data.DbType.Int32, status);
            DbManager.AddParameter(command, "@iup", System.Data.DbType.String, queueRow.Iup);
            DbManager.AddParameter(command, "@nre", System.Data.DbType.String, queueRow.Nre);
            DbManager.AddParameter(command, "@note", System.Data.DbType.String, queueRow.Note);
            DbManager.AddParameter(command, "@dataset_version", System.Data.DbType.String, queueRow.DataSetVersion);
            DbManager.AddParameter(command, "@project_name", System.Data.DbType.String, queueRow.ProjectName);

            // DateUpd and TimeLast are bound as DateTime, and NewRow casts both columns straight
            // back to DateTime.
            DbManager.AddParameter(command, "@date_upd", System.Data.DbType.DateTime, queueRow.DateUpd);
            DbManager.AddParameter(command, "@time_last", System.Data.DbType.DateTime, queueRow.TimeLast);
            DbManager.AddParameter(command, "@concessoSSN", System.Data.DbType.String, queueRow.ConcessoSSN);
            DbManager.AddParameter(command, "@titolareCF", System.Data.DbType.String, queueRow.TitolareCF);
            DbManager.AddParameter(command, "@titolareNome", System.Data.DbType.String, queueRow.TitolareNome);
            DbManager.AddParameter(command, "@printed", System.Data.DbType.Boolean, queueRow.Printed);
            DbManager.AddParameter(command, "@printed_by_sender", System.Data.DbType.Boolean, queueRow.PrintedBySender);
            DbManager.AddParameter(command, "@sender_id", System.Data.DbType.String, senderIdMwUser != null ? senderIdMwUser.IdStr : null);
            DbManager.AddParameter(command, "@receiver_id", System.Data.DbType.String, receiverIdMwUser != null ? receiverIdMwUser.IdStr : null);
            DbManager.AddParameter(command, "@info", System.Data.DbType.String, info);

        }
        /// <summary>
        /// Legge dal database se esiste una riga con l'id specificato
        /// </summary>
        /// <param name="id">l'id della riga da controllare</param>
        /// <returns>il valore true se la riga esiste</returns>
        private bool PrescriptionHasRow(string id)
        {
            // Only checks whether the id exists. The id is parsed as a Guid, so a malformed one
            // throws FormatException, which is logged and rethrown.
            if (string.IsNullOrEmpty(id))
                throw new ArgumentNullException();

            int count = 0;
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "SELECT 1 FROM app_queue WHERE id = @id";

                        DbManager.AddParameter(command, "@id", System.Data.DbType.Guid, new Guid(id));

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        // ExecuteScalar returns null when no row matches, and
                        // Convert.ToInt32(null) is 0, so a missing row gives false. A match
                        // returns 1 and gives true.
                        count = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Errore nel caricamento della queuerow con id {0}", id), e);
                throw e;
            }

            return count > 0;
        }

        /// <summary>
        /// Crea un nuovo record QueueRow a partire dall'estrazione da database
        /// </summary>
        /// <param name="reader">il contenitore del record</param>
        /// <returns>il record istanziato</returns>
        private QueueRow NewRow(DbDataReader reader)
        {
            try
            {
                // Columns are read by name, so every query whose reader reaches here must return
                // the app_queue columns; the callers use SELECT *.
                if (reader["id"] == null)
                    throw new DataException("Errore nel DB: id della queuerow non può essere nullo");
                if (reader["date_upd"] == null || reader["time_last"] == null)
                    throw new DataException("Errore nel DB: date_upd e time_last della queuerow non possono essere nulli");

                QueueRow queueRow = new QueueRow();
                // The id column's value is stored in its string form, the same form the write
                // methods parse with new Guid.
                queueRow.Id = reader["id"].ToString();
                queueRow.DataExt = reader["data_ext"] is DBNull ? null : (string)reader["data_ext"];
                queueRow.DataInt = reader["data_int"] is DBNull ? null : (string)reader["data_int"];
                queueRow.PrintBuffer = reader["print_buffer"] is DBNull ? null : (string)reader["print_buffer"];
                queueRow.PatientId = reader["patient_id"] is DBNull ? null : (string)reader["patient_id"];
                queueRow.PrescriptionId = reader["prescription_id"] is DBNull ? null : (string)reader["prescription_id"];
                // status is unboxed as int, so the column must be a 32-bit integer and must not be
                // NULL.
                queueRow.Status = (PrescriptionStatus)(int)reader["status"];
                queueRow.Iup = reader["iup"] is DBNull ? null : (string)reader["iup"];
                queueRow.Nre = reader["nre"] is DBNull ? null : (string)reader["nre"];
                queueRow.Note = reader["note"] is DBNull ? null : (string)reader["note"];
                
                queueRow.DataSetVersion = reader["dataset_version"] is DBNull ? null : (string)reader["dataset_version"];
                queueRow.ProjectName = reader["project_name"] is DBNull ? null : (string)reader["project_name"];
                
                // date_upd and time_last are cast directly, so a NULL in either column fails the
                // cast and the whole list load throws.
                queueRow.DateUpd = (DateTime) reader["date_upd"]; 
                queueRow.TimeLast = (DateTime)reader["time_last"];

                queueRow.ConcessoSSN = reader["concessoSSN"] is DBNull ? null : (string)reader["concessoSSN"];
                queueRow.TitolareCF = reader["titolareCF"] is DBNull ? null : (string)reader["titolareCF"];
                queueRow.TitolareNome = reader["titolareNome"] is DBNull ? null : (string)reader["titolareNome"];

                // NULL print flags are read as false.
                queueRow.Printed = reader["printed"] is DBNull ? false : (bool)reader["printed"];
                queueRow.PrintedBySender = reader["printed_by_sender"] is DBNull ? false : (bool)reader["printed_by_sender"];

                // Sender and receiver are stored as the text read from the database, with no
                // IdMwUser conversion on the way in.
                queueRow.SenderId = reader["sender_id"] is DBNull ? null : (string)reader["sender_id"];
                queueRow.ReceiverId = reader["receiver_id"] is DBNull ? null : (string)reader["receiver_id"];

                queueRow.Info = reader["info"] is DBNull ? null : (string)reader["info"];

                return queueRow;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Crea un nuovo Paziente a partire dall'estrazione da database
        /// </summary>
        /// <param name="reader">il contenitore del record</param>
        /// <returns>il paziente istanziato</returns>
        private Paziente NewPazienteRow(DbDataReader reader)
        {
            // Maps one pazienti row. codice is required, while the other text fields may be NULL.
            try
            {
                if (reader["codice"] == null)
                    throw new DataException("Errore nel DB: id della queuerow non può essere nullo");
                if (reader["data_upd"] == null || reader["time_last"] == null)
                    throw new DataException("Errore nel DB: date_upd e time_last della queuerow non possono essere nulli");


                Paziente paziente = new Paziente();

                // codice is cast directly to string, so a NULL codice throws.
                paziente.IdMw = new IdMwPatient(((string)reader["codice"]));
                paziente.CodiceFiscale = reader["codice_fiscale"] is DBNull ? null : (string)reader["codice_fiscale"];
                paziente.Cognome = reader["cognome"] is DBNull ? null : (string)reader["cognome"];
                paziente.Nome = reader["nome"] is DBNull ? null : (string)reader["nome"];
                var sesso = reader["sesso"] is DBNull ? null : (string)reader["sesso"];
                // Only 'M' maps to maschio; any other value, NULL included, maps to femmina.
                paziente.Sesso = (sesso == "M") ? Sesso.maschio : Sesso.femmina;
                // A NULL birth date stays null in the nullable DataNascita.
                paziente.DataNascita = reader["nascita"] is DBNull ? null : (DateTime?)reader["nascita"];

                return paziente;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Ritorna il primo record incontrato a partire da un query
        /// </summary>
        /// <param name="reader">la query</param>
        /// <returns>il queueRow corrispondente al primo record di <c>reader</c></returns>
        private QueueRow GetSingleRow(DbDataReader reader)
        {
            try
            {
                QueueRow queueRow = null;

                // Reads at most one record and leaves any further ones unread for the caller's
                // using block to dispose. No rows gives null.
                if (reader.HasRows)
                {
                    if (reader.Read())
                        queueRow = NewRow(reader);
                }

                return queueRow;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la lista dei record a partire da un query
        /// </summary>
        /// <param name="reader">la query</param>
        /// <returns>la lista dei queueRow correnspodenti ai record ottenuti dalla query</returns>
        private List<QueueRow> GetList(DbDataReader reader)
        {
            try
            {
                // Returns a list, never null; the list is empty when the query matched nothing.
                List<QueueRow> queueRowList = new List<QueueRow>();

                if (reader.HasRows)
                {
                    // Rows are added in the order the reader yields them, which preserves any
                    // ORDER BY in the query.
                    while (reader.Read())
                    {
                        QueueRow queueRow = NewRow(reader);
                        queueRowList.Add(queueRow);
                    }
                }

                return queueRowList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Ritorna la lista dei pazienti a partire da un query
        /// </summary>
        /// <param name="reader">la query</param>
        /// <returns>la lista dei pazienti correnspodenti ai record ottenuti dalla query</returns>
        private List<Paziente> GetPazientiList(DbDataReader reader)
        {
            try
            {
                // Same pattern as GetList(DbDataReader), but each record is mapped with
                // NewPazienteRow.
                List<Paziente> pazienteList = new List<Paziente>();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        Paziente paziente = NewPazienteRow(reader);
                        pazienteList.Add(paziente);
                    }
                }

                return pazienteList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public List<QueueRow> GetList(string fieldName, string fieldValue, System.Data.DbType fieldType)
        {
            if (fieldName == null || fieldName.Equals(""))
                throw new ArgumentNullException();

            CheckColumnName(fieldName);

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = "SELECT * FROM app_queue WHERE " + fieldName + " = @value";

                        DbManager.AddParameter(command, "@value", fieldType, fieldValue);

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista queuerow con {0} {1}", fieldName, fieldValue), e);
                throw e;
            }
        }

        /// <summary>
        /// Searches the pazienti table with optional filters joined by AND. Surname, first name and
        /// tax code match by case-insensitive prefix, and sex by exact value. Results are sorted by
        /// surname and then first name.
        /// </summary>
        public List<Paziente> GetPazienti(string cognome, string nome, string codice_fiscale, string sesso)
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, _providerName))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string sql = string.Empty;
                        // As in the large GetList, each filter checks for the trailing WHERE to
                        // decide whether it needs AND.
                        sql = " SELECT * FROM pazienti WHERE";

                        if (!String.IsNullOrEmpty(cognome))
                        {
                            if (sql.EndsWith("WHERE"))
                                sql += "  (UPPER(cognome) ilike @cognome)";
                            else
                                sql += "  AND (UPPER(cognome) ilike @cognome)";
                            // Example: cognome 'bia' becomes the pattern 'BIA%', which matches
                            // every surname starting with those letters in any case. A '%' or '_'
                            // typed by the caller keeps its pattern meaning inside ilike, a
                            // PostgreSQL operator.
                            DbManager.AddParameter(command, "@cognome", System.Data.DbType.String, cognome.ToUpper() + "%" );
                        }

                        if (!String.IsNullOrEmpty(nome))
                        {
                            if (sql.EndsWith("WHERE"))
                                sql += "  (UPPER(nome) ilike @nome)";
                            else
                                sql += "  AND (UPPER(nome) ilike @nome)";
                            // First names follow the same upper-case prefix rule as surnames.
                            DbManager.AddParameter(command, "@nome", System.Data.DbType.String, nome.ToUpper() + "%");
                        }

                        if (!String.IsNullOrEmpty(codice_fiscale))
                        {
                            if (sql.EndsWith("WHERE"))
                                sql += "  (UPPER(codice_fiscale) ilike @codice_fiscale)";
                            else
                                sql += "  AND (UPPER(codice_fiscale) ilike @codice_fiscale)";
                            // Tax codes also match by prefix, so a partial code returns every
                            // patient whose code begins with it.
                            DbManager.AddParameter(command, "@codice_fiscale", System.Data.DbType.String, codice_fiscale.ToUpper() + "%");
                        }

                        if (!String.IsNullOrEmpty(sesso))
                        {
                            if (sql.EndsWith("WHERE"))
                                sql += "  (sesso = @sesso)";
                            else
                                sql += "  AND (sesso = @sesso)";
                            // sesso is compared exactly, so its case and form must match the
                            // stored values.
                            DbManager.AddParameter(command, "@sesso", System.Data.DbType.String, sesso);
                        }
                        
                        sql += " ORDER BY cognome ASC, nome ASC";

                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = sql;

                        command.Prepare();

                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            // Maps the results to Paziente objects rather than QueueRow objects.
                            return GetPazientiList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error((string.Format("Errore nel caricamento della lista di queuerow.")), e);
                throw e;
            }
        }
    }
}
