/*
 * Stores queue entries and their response history in a SQLite database reached through an ADO.NET
 * provider factory, and supports inserting, updating, looking up, listing, counting, deleting and
 * maintaining them. Each public method gets its own connection from CreateConnection inside a
 * using block, so no connection or transaction is shared between calls. CheckDb is meant to run
 * before the rest: it checks the file's integrity, may delete a damaged file, and then creates or
 * widens the app_queue and response_history tables that the other SQL depends on. Lookups, writes
 * and deletes bind their values as named parameters, while listing and counting build WHERE text
 * through CreateSQLFilter. History rows point at queue rows through their parent column, and the
 * time-based deletes remove history rows whose parent no longer exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Beans;
using Elvetia.Queue.Consumer;
using Beans.Commons;

namespace Elvetia.Queue.Consumer.Dao
{
    /// <summary>
    /// Queue data access over SQLite. An instance holds only the provider factory and connection
    /// string set in the constructor, so it can be reused for any number of calls.
    /// </summary>
    public class SQLiteQueueDao : BaseDao, IQueueDao, IDisposable
    {
        private const string SQL_CREATE = "CREATE TABLE [app_queue] ([q_data] text,[q_response] text, [q_mail_address] varchar(50), [p_mobile_number] varchar(50), [q_status] varchar(1) DEFAULT N, [date_upd] datetime DEFAULT current_timestamp, [ID] varchar(50), [q_cerificate_name] varchar(200), [q_blob] blob, [date_send] datetime, [q_protocol] varchar(15), [q_type] varchar(1), [q_subtype] varchar(1), [q_userid] varchar(7), [q_prescriptionid] varchar(50), [date_ins] datetime, [q_project_name] varchar(50), [q_data_send] text )";

        /// <summary>
        /// Schema for response_history: one row per recorded response, tied to app_queue by parent
        /// holding the queue row's ID. There is no foreign key, so the time-based deletes remove
        /// orphaned rows with explicit SQL.
        /// </summary>
        private const string SQL_CREATE_RESPONSE_HISTORY = "CREATE TABLE [response_history] ([parent] varchar(50),[q_response] text, [q_status] varchar(1) DEFAULT N, [date_upd] datetime DEFAULT current_timestamp, [ID] varchar(50))";

        private const string SQL_CREATE_PLUGIN_RELEASED = "CREATE TABLE [plugin_released] ([id] INT( 3 ) PRIMARY KEY NOT NULL,[name] VARCHAR( 50 ) NOT NULL,[desc] VARCHAR( 255 ),[license_name] TEXT( 100 ))";

        private const string SQL_CREATE_PLUGIN_DEPLOYED = "CREATE TABLE plugin_deployed ([codice_regione] INT( 3 ) NOT NULL,[codice_asl]      INT( 3 ) NOT NULL,[plugin_id]       INT( 3 ) NOT NULL,[desc]            VARCHAR( 255 ),[enabled]         INT( 1 ) NOT NULL DEFAULT ( 1 ),PRIMARY KEY ( codice_regione, codice_asl, plugin_id ))";

        /// <summary>
        /// Resolves the factory from the provider's invariant name; DbProviderFactories.GetFactory
        /// throws if that provider is not registered. The connection string is kept for
        /// CreateConnection and for finding the database file in CheckDb.
        /// </summary>
        public SQLiteQueueDao(string ProviderName, string ConnectionString)
        {
            _providerFactory = DbProviderFactories.GetFactory(ProviderName);
            _connectionString = ConnectionString;
        }

        ///<summary>
        ///Crea una nuova entita'
        ///</summary>
        ///<param name="Entry">Entita' da creare</param>
        public QueueEntry Create(QueueEntry Entry)
        {
            // Inserts one app_queue row from every field of Entry and returns the same instance,
            // changed in place. The caller can read back the Id and DateIns that were filled in
            // here.
            using (var Connection = this.CreateConnection())
            {

                string SQL_INSERT = "INSERT INTO app_queue (q_data, q_response, q_mail_address, p_mobile_number, q_status, date_upd, ID, q_cerificate_name, q_blob, date_send, q_protocol, q_type, q_subtype, q_userid, q_prescriptionid, date_ins, q_data_send, q_project_name) VALUES (@q_data, @q_response, @q_mail_address, @p_mobile_number, @q_status, @date_upd, @ID, @q_certificate_name, @q_blob, @date_send, @q_protocol, @q_type, @q_subtype, @q_userid, @q_prescriptionid, @date_ins, @q_data_send, @q_project_name)";


                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_INSERT;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_data", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_response", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_mail_address", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@p_mobile_number", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_status", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@date_upd", DbType.DateTime));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@ID", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_certificate_name", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_blob", DbType.Object));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@date_send", DbType.DateTime));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_protocol", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_type", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_subtype", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_userid", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_prescriptionid", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@date_ins", DbType.DateTime));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_data_send", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_project_name", DbType.String));


                    // A null or empty Id gets a new GUID string; an Id that is already set is
                    // inserted unchanged, even if a row with that ID exists.
                    string Identifier = string.IsNullOrEmpty(Entry.Id) ? System.Guid.NewGuid().ToString() : Entry.Id;

                    // The Id is written back before binding, so the caller's object carries the
                    // key of the row it created.
                    Entry.Id = Identifier;

                    dbCmd.Parameters["@q_data"].Value = Entry.Data;
                    dbCmd.Parameters["@q_response"].Value = Entry.Response;
                    dbCmd.Parameters["@q_mail_address"].Value = Entry.MailAddress;
                    dbCmd.Parameters["@p_mobile_number"].Value = Entry.MobileNumber;
                    dbCmd.Parameters["@q_status"].Value = Entry.Status;
                    dbCmd.Parameters["@date_upd"].Value = Entry.DateUpd;
                    dbCmd.Parameters["@ID"].Value = Entry.Id;
                    dbCmd.Parameters["@q_certificate_name"].Value = Entry.CertificateName;
                    dbCmd.Parameters["@q_blob"].Value = Entry.Blob;
                    dbCmd.Parameters["@date_send"].Value = Entry.DateSend;
                    dbCmd.Parameters["@q_protocol"].Value = Entry.Protocol;
                    dbCmd.Parameters["@q_type"].Value = Entry.RecordType;
                    dbCmd.Parameters["@q_subtype"].Value = Entry.Subtype;
                    // UserIdMw is dereferenced, so an entry without a user object throws
                    // NullReferenceException before anything is written.
                    dbCmd.Parameters["@q_userid"].Value = Entry.UserIdMw.IdEsa;
                    dbCmd.Parameters["@q_prescriptionid"].Value = Entry.PrescriptionId;
                   
                    // DateIns defaults to local now and is stored on the entity too, so
                    // DeleteOldItem can age every row inserted through this method.
                    if (!Entry.DateIns.HasValue)
                        Entry.DateIns = DateTime.Now;

                    dbCmd.Parameters["@date_ins"].Value = Entry.DateIns;
                    dbCmd.Parameters["@q_data_send"].Value = Entry.DataSend;
                    dbCmd.Parameters["@q_project_name"].Value = Entry.ProjectName;

                    // The affected-row count is not checked; a failure surfaces only as the
                    // provider's exception.
                    dbCmd.ExecuteNonQuery();

                    return Entry;
                }
            }
        }


        //Compattazione del DB
        public void Vacuum()
        {
            // Runs SQLite's VACUUM on its own connection to rebuild the database file and reclaim
            // the space left by deleted rows. It fits best after the bulk deletes further down.
            try
            {
                using (var Connection = this.CreateConnection())
                {
                    using (DbCommand cm = Connection.CreateCommand())
                    {
                        string Query = "vacuum";
                        cm.CommandType = System.Data.CommandType.Text;
                        cm.CommandText = Query;
                        cm.Prepare();
                        cm.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// Appends a snapshot of Entry's Response, Status and DateUpd to response_history under
        /// parent = Entry.Id; app_queue is not touched. Update stamps DateUpd on the same object,
        /// so calling this after Update records the time of that update.
        /// </summary>
        public void UpdateHistory(QueueEntry Entry)
        {

            using (var Connection = this.CreateConnection())
            {
                string SQL_UPDATE = "INSERT INTO response_history (parent, q_response,q_status, date_upd, ID) VALUES (@parent, @q_response, @q_status, @date_upd, @ID)";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_UPDATE;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@parent", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_response", DbType.String));                   
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_status", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@date_upd", DbType.DateTime));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@ID", DbType.String));
                    // A new GUID for every call means each call adds a row, even when the values
                    // repeat an earlier snapshot.
                    string Identifier = System.Guid.NewGuid().ToString();
                    dbCmd.Parameters["@parent"].Value = Entry.Id;
                    dbCmd.Parameters["@q_response"].Value = Entry.Response;                   
                    dbCmd.Parameters["@q_status"].Value = Entry.Status;
                    dbCmd.Parameters["@date_upd"].Value = Entry.DateUpd;
                    dbCmd.Parameters["@ID"].Value = Identifier;

                    dbCmd.ExecuteNonQuery();
                }
            }
        }

        ///<summary>
        ///Metodo di Update
        ///</summary>
        ///<param name="Entry">Entita' da aggiornare</param>
        public QueueEntry Update(QueueEntry Entry)
        {
            // Update needs the key; a missing Id is rejected before any connection is opened.
            if (string.IsNullOrEmpty(Entry.Id))
                throw new Exception("Entita' non trovata");

            using (var Connection = this.CreateConnection())
            {
                // Overwrites every column except ID for all rows whose ID matches. If no row
                // matches, nothing changes and no error is raised.
                string SQL_UPDATE = "UPDATE app_queue SET q_data=@q_data, q_response=@q_response, q_mail_address=@q_mail_address, p_mobile_number=@p_mobile_number, q_status=@q_status, date_upd=@date_upd, q_cerificate_name=@q_certificate_name, q_blob=@q_blob, date_send=@date_send, q_protocol=@q_protocol, q_type=@q_type, q_subtype=@q_subtype, q_userid=@q_userid, q_prescriptionid=@q_prescriptionid, date_ins=@date_ins, q_data_send=@q_data_send, q_project_name=@q_project_name WHERE ID=@ID";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_UPDATE;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_data", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_response", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_mail_address", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@p_mobile_number", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_status", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@date_upd", DbType.DateTime));

                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_certificate_name", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_blob", DbType.Object));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@date_send", DbType.DateTime));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_protocol", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_type", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_subtype", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_userid", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_prescriptionid", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@ID", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@date_ins", DbType.DateTime));

                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_data_send", DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_project_name", DbType.String));

                    // DateUpd is always replaced with local now on the entity itself, so any value
                    // the caller set is discarded and the caller sees the stamped time.
                    Entry.DateUpd = DateTime.Now;
                    dbCmd.Parameters["@q_data"].Value = Entry.Data;
                    dbCmd.Parameters["@q_response"].Value = Entry.Response;
                    dbCmd.Parameters["@q_mail_address"].Value = Entry.MailAddress;
                    dbCmd.Parameters["@p_mobile_number"].Value = Entry.MobileNumber;
                    dbCmd.Parameters["@q_status"].Value = Entry.Status;
                    dbCmd.Parameters["@date_upd"].Value = Entry.DateUpd;

                    dbCmd.Parameters["@q_certificate_name"].Value = Entry.CertificateName;
                    dbCmd.Parameters["@q_blob"].Value = Entry.Blob;
                    dbCmd.Parameters["@date_send"].Value = Entry.DateSend;
                    dbCmd.Parameters["@q_protocol"].Value = Entry.Protocol;
                    dbCmd.Parameters["@q_type"].Value = Entry.RecordType;
                    dbCmd.Parameters["@q_subtype"].Value = Entry.Subtype;
                    dbCmd.Parameters["@q_userid"].Value = Entry.UserIdMw.IdEsa;
                    dbCmd.Parameters["@q_prescriptionid"].Value = Entry.PrescriptionId;
                    dbCmd.Parameters["@ID"].Value = Entry.Id;
                    // DateIns is bound as given. Unlike Create, it is not defaulted here, so an
                    // unset DateIns goes into the update as the entity holds it.
                    dbCmd.Parameters["@date_ins"].Value = Entry.DateIns;

                    dbCmd.Parameters["@q_data_send"].Value = Entry.DataSend;
                    dbCmd.Parameters["@q_project_name"].Value = Entry.ProjectName;
                    dbCmd.ExecuteNonQuery();
                    return Entry;
                }
            }
        }

        /// <summary>
        /// Nothing to release: every method disposes its own connection and commands before it
        /// returns.
        /// </summary>
        public void Dispose()
        {

        }

        #region Utilities

        /// <summary>
        /// Pulls the file path out of a SQLite connection string. For example, "Data
        /// Source=queue.db;Version=3" splits into two segments, the first matches, and the method
        /// returns "queue.db". If no segment matches, it returns an empty string.
        /// </summary>
        private string getFilePathFromConnectionString(string connectionString)
        {
            string filePath = String.Empty;
            string[] keyValues = connectionString.Split(';');
            int pos;
            if (keyValues.Length > 0)
            {
                foreach (string keyValue in keyValues)
                {
                    // The match is a case-insensitive prefix check on each raw segment. The key
                    // must begin the segment, and only the first matching segment is used.
                    if (keyValue.ToLower().StartsWith("data source"))
                    {
                        pos = keyValue.IndexOf("=");
                        if (pos > 0)
                        {
                            // The value is everything after the first '=', kept as it is with no
                            // trimming.
                            filePath = keyValue.Substring(pos + 1);
                        }
                        break;
                    }
                }
            }

            return filePath;
        }


        public void CheckDb()
        {
            bool isValid = false;
            using (var connection = this.CreateConnection())
            {
                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "pragma integrity_check;";
                    // A healthy database returns the single row "ok"; any other first row, such as
                    // an error description, counts as invalid. The comparison ignores case.
                    isValid = Convert.ToString(cmd.ExecuteScalar()).ToUpper() == "OK";
                }
            }

            if (!isValid)
            {
                // The check's connection has already been disposed by this point, so it does not
                // hold the file open while the file is deleted.
                string absoluteFilePath = getFilePathFromConnectionString(this._connectionString);
                try
                {
                    // Any error from the delete is swallowed. A file that cannot be removed stays
                    // in place, and the schema steps below still run against it.
                    File.Delete(absoluteFilePath);
                }
                catch { }
            }


            using (var Connection = this.CreateConnection())
            {
                // A table exists when sqlite_master lists it by name; a count of 0 means it is
                // created from the constant schema.
                string SQL = "SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name='app_queue'";
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL;

                    if (Convert.ToInt32(dbCmd.ExecuteScalar()) == 0)
                    {
                        dbCmd.CommandText = SQL_CREATE;
                        dbCmd.ExecuteNonQuery();
                    }
                }
                // The same existence check and create step, this time for the history table.
                SQL = "SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name='response_history'";
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL;

                    if (Convert.ToInt32(dbCmd.ExecuteScalar()) == 0)
                    {
                        dbCmd.CommandText = SQL_CREATE_RESPONSE_HISTORY;
                        dbCmd.ExecuteNonQuery();
                    }
                }

                // Column upgrades look for the bracketed column name in the stored CREATE text of
                // app_queue. SQLite's LIKE treats brackets as literal characters, and the ALTER
                // below writes the name in brackets, so the next call finds the column and skips
                // the ALTER.
                SQL = "SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name='app_queue' and sql like '%[date_ins]%'";
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL;

                    if (Convert.ToInt32(dbCmd.ExecuteScalar()) == 0)
                    {
                        SQL = "alter table app_queue add [date_ins] datetime";
                        dbCmd.CommandText = SQL;
                        dbCmd.ExecuteNonQuery();
                    }
                }

                // Same upgrade pattern for q_project_name, which the project filters and project
                // deletes depend on.
                SQL = "SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name='app_queue' and sql like '%[q_project_name]%'";
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL;

                    if (Convert.ToInt32(dbCmd.ExecuteScalar()) == 0)
                    {
                        SQL = "alter table app_queue add [q_project_name] varchar(50)";
                        dbCmd.CommandText = SQL;
                        dbCmd.ExecuteNonQuery();
                    }
                }

                // Same upgrade pattern for q_data_send, the last column that Create and Update
                // write.
                SQL = "SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name='app_queue' and sql like '%[q_data_send]%'";
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL;

                    if (Convert.ToInt32(dbCmd.ExecuteScalar()) == 0)
                    {
                        SQL = "alter table app_queue add [q_data_send] text";
                        dbCmd.CommandText = SQL;
                        dbCmd.ExecuteNonQuery();
                    }
                }

            }
        }
        #endregion

        #region metodi di lettura

        /// <summary>
        /// Returns every history row whose parent equals Id, or an empty list when there are none.
        /// There is no ORDER BY, so the order of rows is whatever SQLite returns.
        /// </summary>
        public List<ResponseHistoryEntry> GetRHEntry(string Id)
        {
            if (String.IsNullOrEmpty(Id))
                throw new Exception("Entita' non trovata");

            using (var Connection = this.CreateConnection())
            {

                string SQL_ACTIVE = "select * from response_history WHERE parent=@ID";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_ACTIVE;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@id", System.Data.DbType.String));
                    dbCmd.Parameters["@ID"].Value = Id;

                    using (var reader = dbCmd.ExecuteReader())
                    {
                        List<ResponseHistoryEntry> lstEntry = new List<ResponseHistoryEntry>();

                        while (reader.Read())
                        {
                            // Each row is mapped separately, so a null column becomes an empty
                            // string or an unset date instead of stopping the read.
                            ResponseHistoryEntry entry = RetrieveResponseHEntry(reader);
                            lstEntry.Add(entry);
                        }

                        return lstEntry;
                    }
                }
            }
        }

        ///<summary>
        /// Recupera dalla sorgente dati une entity di tipo QueueEntry
        ///</summary>
        ///<param name="Id">Identificativo della entity</param>
        public QueueEntry Get(string Id)
        {
            // Looks up a single entry by ID and returns null when no row matches. An empty Id
            // throws instead of returning null.
            if (string.IsNullOrEmpty(Id))
                throw new Exception("Entita' non trovata");

            using (var Connection = this.CreateConnection())
            {

                string SQL_ACTIVE = "select * from app_queue WHERE ID=@ID";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_ACTIVE;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@id", System.Data.DbType.String));
                    dbCmd.Parameters["@ID"].Value = Id;

                    using (var reader = dbCmd.ExecuteReader())
                    {
                        if (!reader.HasRows)
                            return null;

                        // Only the first row is mapped. If several rows share the ID, the rest are
                        // ignored.
                        reader.Read();

                        var entry = RetrieveEntry(reader);

                        return entry;
                    }
                }
            }
        }

        ///<summary>
        /// Recupera dalla sorgente dati il protocollo passato come parametro e lo restituisce
        ///</summary>
        ///<param name="Id">Identificativo del protocollo</param>
        public QueueEntry GetByProtocol(string Id)
        {
            // q_protocol has no uniqueness constraint, so when several rows share a protocol, this
            // returns the first one SQLite yields and null when none match.
            if (string.IsNullOrEmpty(Id))
                throw new Exception("Entita' non trovata");

            using (var Connection = this.CreateConnection())
            {

                string SQL_ACTIVE = "select * from app_queue WHERE q_protocol=@ID";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_ACTIVE;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@id", System.Data.DbType.String));
                    dbCmd.Parameters["@ID"].Value = Id;

                    using (var reader = dbCmd.ExecuteReader())
                    {
                        if (!reader.HasRows)
                            return null;

                        reader.Read();

                        var entry = RetrieveEntry(reader);

                        return entry;
                    }
                }
            }
        }


        ///<summary>
        /// Recupera dalla sorgente dati il protocollo passato come parametro e lo restituisce
        ///</summary>
        ///<param name="Id">Identificativo del protocollo</param>
        public QueueEntry GetByProtocolAndProject(string Id, string Project)
        {
            // Same lookup as GetByProtocol, narrowed to one project. Only Id is checked for empty;
            // Project is bound as given.
            if (string.IsNullOrEmpty(Id))
                throw new Exception("Entita' non trovata");

            using (var Connection = this.CreateConnection())
            {

                string SQL_ACTIVE = "select * from app_queue WHERE q_protocol = @ID and q_project_name = @PROJECT";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_ACTIVE;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@id", System.Data.DbType.String));
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@PROJECT", System.Data.DbType.String));
                    dbCmd.Parameters["@ID"].Value = Id;
                    dbCmd.Parameters["@PROJECT"].Value = Project;

                    using (var reader = dbCmd.ExecuteReader())
                    {
                        if (!reader.HasRows)
                            return null;

                        reader.Read();

                        var entry = RetrieveEntry(reader);

                        return entry;
                    }
                }
            }
        }
                

        /// <summary>
        /// Maps the current reader row to a QueueEntry. Convert.ToString turns DBNull into an empty
        /// string, so null text columns come back as "". Date columns are set only when they are
        /// not null and otherwise keep the entity's default. The blob is cast to a byte array only
        /// when present.
        /// </summary>
        private static QueueEntry RetrieveEntry(DbDataReader reader)
        {
            QueueEntry Entry = new QueueEntry();
            Entry.Id = Convert.ToString(reader["ID"]);
            Entry.Data = Convert.ToString(reader["q_data"]);
            Entry.Response = Convert.ToString(reader["q_response"]);
            Entry.MailAddress = Convert.ToString(reader["q_mail_address"]);
            Entry.MobileNumber = Convert.ToString(reader["p_mobile_number"]);
            Entry.Status = Convert.ToString(reader["q_status"]);

            if (reader["date_upd"] != System.DBNull.Value)
                Entry.DateUpd = Convert.ToDateTime(reader["date_upd"]);

            Entry.CertificateName = Convert.ToString(reader["q_cerificate_name"]);

            if (reader["date_send"] != System.DBNull.Value)
                Entry.DateSend = Convert.ToDateTime(reader["date_send"]);
            if (reader["q_blob"] != System.DBNull.Value)
                Entry.Blob = (byte[])reader["q_blob"];

            Entry.Protocol = Convert.ToString(reader["q_protocol"]);
            Entry.RecordType = Convert.ToString(reader["q_type"]);
            Entry.Subtype = Convert.ToString(reader["q_subtype"]);
            // The stored user id string is turned back into a user object through
            // IdMwUser.GetIdMw, the reverse of the IdEsa value written by Create and Update.
            Entry.UserIdMw = Beans.IdMwUser.GetIdMw(Convert.ToString(reader["q_userid"]));
            Entry.PrescriptionId = Convert.ToString(reader["q_prescriptionid"]);

            if (reader["date_ins"] != System.DBNull.Value)
                Entry.DateIns = Convert.ToDateTime(reader["date_ins"]);


            Entry.DataSend = Convert.ToString(reader["q_data_send"]);
            Entry.ProjectName = Convert.ToString(reader["q_project_name"]);
            return Entry;
        }
        #endregion

        /// <summary>
        /// Maps a response_history row. Parent and ID go to separate properties, and a null
        /// date_upd leaves DateUpd unset.
        /// </summary>
        private static ResponseHistoryEntry RetrieveResponseHEntry(DbDataReader reader)
        {
            ResponseHistoryEntry Entry = new ResponseHistoryEntry();
            Entry.Parent = Convert.ToString(reader["parent"]);
            Entry.Id = Convert.ToString(reader["ID"]);
            Entry.Response = Convert.ToString(reader["q_response"]);
            Entry.Status = Convert.ToString(reader["q_status"]);

            if (reader["date_upd"] != System.DBNull.Value)
                Entry.DateUpd = Convert.ToDateTime(reader["date_upd"]);

            return Entry;
        }

        /// <summary>
        /// Lists app_queue rows filtered by any combination of criteria. A null or empty list adds
        /// no condition. Values inside one list are alternatives, and the lists are combined with
        /// AND. For example, Statuses ["S","E"] with RecordTypes ["R"] gives " WHERE  ( q_status IN
        /// (…, … ) ) AND  ( q_type = … )". If every list is empty, all rows are returned.
        /// </summary>
        public List<QueueEntry> Get(List<string> Projects, List<string> Statuses, List<string> RecordTypes, List<IdMwUser> UsersIdMw, List<string> CertificateNames, List<string> OrderBy, List<DateTime> IntervalDates, List<string> SubTypes)
        {
            string sql = "select * from app_queue";
            List<string> filters = new List<string>();

            if (Projects != null && Projects.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(Projects, "q_project_name"));
            }

            if (Statuses != null && Statuses.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(Statuses, "q_status"));
            }
            if (RecordTypes != null && RecordTypes.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(RecordTypes, "q_type"));
            }
            if (UsersIdMw != null && UsersIdMw.Count > 0)
            {
                // The filter compares each user's IdEsa, the same value Create stores in q_userid.
                List<string> UserIds = new List<string>();

                foreach (IdMwUser item in UsersIdMw)
                {
                    UserIds.Add(item.IdEsa);
                }

                filters.Add(this.CreateSQLFilter(UserIds, "q_userid"));
            }

            if (CertificateNames != null && CertificateNames.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(CertificateNames, "q_cerificate_name"));
            }

            //intervallo di date
            if (IntervalDates != null && IntervalDates.Count > 0)
            {
                // With two dates, MinValue marks an open end. Both set gives BETWEEN the first day
                // and the end of the second day. Only the second set gives date_send < second.
                // Only the first set gives date_send > first. Both MinValue adds no filter. Any
                // other count uses just the first date as a lower bound.
                var dates = new List<string>();
                string tmp = string.Empty;

                if (IntervalDates.Count == 2)
                {
                    if (IntervalDates[0] != DateTime.MinValue && IntervalDates[1] != DateTime.MinValue)
                    {
                        tmp = "between";
                        // The "between" prefix is only a marker for CreateSQLFilter. The start
                        // bound has no time part, and the end bound is pushed to 23:59:59 so that
                        // rows sent during the last day are included.
                        dates.Add(tmp + IntervalDates[0].ToString("yyyy-MM-dd")); 
                        dates.Add(IntervalDates[1].ToString("yyyy-MM-dd 23:59:59"));
                    }
                    else if (IntervalDates[0] == DateTime.MinValue && IntervalDates[1] != DateTime.MinValue)
                    {
                        tmp = "<";
                        // The upper bound alone keeps the full time of day, unlike the end bound
                        // of the range above.
                        dates.Add(tmp + IntervalDates[1].ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (IntervalDates[0] != DateTime.MinValue && IntervalDates[1] == DateTime.MinValue)
                    {
                        tmp = ">";
                        dates.Add(tmp + IntervalDates[0].ToString("yyyy-MM-dd"));
                    }
                }
                else
                {
                    // The lower bound is always the first element, and any further dates are
                    // ignored.
                    tmp = ">";
                    dates.Add(tmp + IntervalDates[0].ToString("yyyy-MM-dd"));
                }


                // When a two-date list holds only MinValue, dates stays empty and no date
                // condition is added.
                if (dates.Count > 0)
                    filters.Add(this.CreateSQLFilter(dates, "date_send"));
            }

            if (SubTypes != null && SubTypes.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(SubTypes, "q_subtype"));
            }

            // WHERE is added only when at least one condition exists, so an unfiltered query stays
            // valid SQL.
            if (filters.Count > 0)
            {
                sql = sql + " WHERE ";
            }

            for (int f = 0; f < filters.Count; f++)
            {
                if (f > 0)
                    sql = sql + " AND ";
                sql = sql + filters[f];
            }

            // The ORDER BY text is appended last, after all the conditions.
            sql = sql + CreateOrderByClause(OrderBy);

            using (var Connection = this.CreateConnection())
            {
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = sql;

                    // The reader is read to the end, and each row is mapped on its own before the
                    // connection is released.
                    using (var reader = dbCmd.ExecuteReader())
                    {
                        List<QueueEntry> lstEntry = new List<QueueEntry>();

                        while (reader.Read())
                        {
                            var entry = RetrieveEntry(reader);
                            lstEntry.Add(entry);
                        }

                        return lstEntry;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a list of order terms into an ORDER BY clause, or into "" for a null or empty
        /// list. For example, ["date_ins desc", "ID"] becomes " ORDER BY [date_ins] DESC, [ID]". An
        /// invalid term throws ArgumentException before any query runs.
        /// </summary>
        private string CreateOrderByClause(List<string> OrderBy)
        {
            string buf = "";

            if (OrderBy != null && OrderBy.Count > 0)
            {
                buf = " ORDER BY ";

                for (int o = 0; o < OrderBy.Count; o++)
                {
                    if (o > 0)
                        buf += ", ";
                    buf += CreateOrderByTerm(OrderBy[o]);
                }
            }

            return buf;
        }

        /// <summary>
        /// Accepts a column name, optionally in brackets and optionally followed by ASC or DESC.
        /// Blank input, three or more words, brackets inside the name or any other direction
        /// throws. The column is always returned inside one pair of brackets.
        /// </summary>
        private static string CreateOrderByTerm(string Term)
        {
            string[] parts = (Term ?? string.Empty).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts.Length > 2)
                throw new ArgumentException("Ordinamento non valido: " + Term);

            string column = parts[0];
            // An outer pair of brackets is removed first, so "[q_status]" and "q_status" give the
            // same result.
            if (column.Length > 1 && column.StartsWith("[") && column.EndsWith("]"))
                column = column.Substring(1, column.Length - 2);
            // After that step, a bracket anywhere in the name would end or open the bracketed
            // identifier early, so such names are rejected.
            if (column.Length == 0 || column.IndexOfAny(new[] { '[', ']' }) >= 0)
                throw new ArgumentException("Ordinamento non valido: " + Term);

            string direction = string.Empty;
            if (parts.Length == 2)
            {
                // The direction is matched without regard to case and written in upper case;
                // without a direction, SQLite's default ascending order applies.
                string dir = parts[1].ToUpperInvariant();
                if (dir != "ASC" && dir != "DESC")
                    throw new ArgumentException("Ordinamento non valido: " + Term);
                direction = " " + dir;
            }

            return "[" + column + "]" + direction;
        }

        /// <summary>
        /// Builds one parenthesised condition on FiledName; a leading marker on the values selects
        /// the operator. A single value gives =, &lt;&gt; for "!x", or a bare &gt; or &lt; for
        /// "&gt;x"/"&lt;x". Several values give IN, NOT IN when the first starts with "!", or
        /// BETWEEN when the first starts with "between". Values go through Quote. For example,
        /// ["!S"] on q_status gives " ( q_status &lt;&gt; " + Quote("S") + " )".
        /// </summary>
        private string CreateSQLFilter(List<string> Values, string FiledName)
        {

            string sqlFilter = " ( " + FiledName;
            if (Values.Count == 1)
            {
                string tmpValue = Values[0];
                if (tmpValue.StartsWith("!"))
                {
                    sqlFilter += " <> ";
                    // Replace removes every '!' in the value, not only the leading one.
                    tmpValue = tmpValue.Replace("!", "");
                }
                else if (tmpValue.StartsWith(">") || tmpValue.StartsWith("<"))
                {
                    // The operator is appended directly after the column name with no spaces, and
                    // every '>' and '<' in the value is then removed.
                    sqlFilter += tmpValue.Substring(0, 1);
                    tmpValue = tmpValue.Replace(">", "");
                    tmpValue = tmpValue.Replace("<", "");
                }
                else
                {
                    sqlFilter += " = ";
                }

                sqlFilter += this.Quote(tmpValue);
            }
            else
            {
                if (Values[0].StartsWith("between"))
                {
                    // Only the first two values are used: the first without its marker is the
                    // start and the second is the end. Any further values are ignored.
                    sqlFilter = sqlFilter + " BETWEEN " + this.Quote(Values[0].Replace("between", "")) + " AND " + this.Quote(Values[1]);
                }
                else
                {
                    // Whether the list is negated depends only on the first value. Later values
                    // are unmarked, or their '!' is removed in the loop.
                    if (Values[0].StartsWith("!"))
                    {
                        sqlFilter += " NOT ";
                    }
                    sqlFilter += " IN (";
                    for (int v = 0; v < Values.Count; v++)
                    {
                        if (v > 0)
                            sqlFilter += ", ";

                        // The '!' is removed only from values that begin with it; such values
                        // still take part in the same IN or NOT IN list.
                        sqlFilter += this.Quote(Values[v].StartsWith("!") ? Values[v].Replace("!", "") : Values[v]);
                    }
                    sqlFilter += " )";
                }
            }

            sqlFilter += " )";

            return sqlFilter;
        }

        /// <summary>
        /// Cancella l'entry
        /// </summary>
        /// <param name="Id">Identificativo univoco dell'entita'</param>
        public void Delete(string Id)
        {
            // Deletes the app_queue rows with this ID. Its history rows stay until DeleteRHChild
            // is called or one of the time-based deletes removes orphans.
            if (string.IsNullOrEmpty(Id))
                throw new Exception("Entita' non specificata");

            using (var Connection = this.CreateConnection())
            {

                string SQL_ACTIVE = "delete from app_queue WHERE ID=@ID";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_ACTIVE;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@ID", System.Data.DbType.String));
                    dbCmd.Parameters["@ID"].Value = Id;
                    dbCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes rows whose date_upd day is before today minus LastDayToPreserve days, optionally
        /// limited to one q_type and to a set of statuses. For example, with LastDayToPreserve 7
        /// and only Sended and Error set, it removes rows last updated more than seven days ago
        /// with status S or E. With none of the three flags set, rows of every status are deleted.
        /// </summary>
        public void Delete(string Type, bool Sended, bool Warning, bool Error, int LastDayToPreserve)
        {

            using (var Connection = this.CreateConnection())
            {
                string tmp = string.Empty;
                // ifnull gives a fixed early date to rows without date_upd, so such rows also fall
                // within the age limit. The cutoff is computed in SQL from today's local date plus
                // a '-N days' modifier.
                string sql = "delete from app_queue WHERE (date(ifnull(date_upd,'1999-01-01')) < date('" + DateTime.Now.ToString("yyyy-MM-dd") +"'" ;
                sql += ",'-" + LastDayToPreserve.ToString() + " days'))"; 

                if (!String.IsNullOrEmpty(Type))
                {
                    // The type is bound as a parameter. It is added to the command later under the
                    // same condition that adds this clause.
                    sql += " AND ( q_type = @q_type)";
                }

                if (Sended)
                {
                    // The chosen statuses are joined with OR inside one parenthesised group, so
                    // together they narrow the age condition instead of widening it.
                    tmp = " (q_status = 'S')";
                }

                if (Warning)
                {
                    tmp += String.IsNullOrEmpty(tmp) ? " (q_status = 'W')" : " OR (q_status = 'W')";
                }

                if (Error)
                {
                    tmp += String.IsNullOrEmpty(tmp) ? " (q_status = 'E')" : " OR (q_status = 'E')";
                }

                if (!String.IsNullOrEmpty(tmp))
                {
                    sql += " AND (" + tmp + ")";
                }

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = sql;
                    if (!String.IsNullOrEmpty(Type))
                    {
                        dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_type", DbType.String));
                        dbCmd.Parameters["@q_type"].Value = Type;
                    }
                    dbCmd.ExecuteNonQuery();
                }

                // Runs after the main delete so that history rows belonging to the queue rows just
                // removed are also deleted.
                sql = "delete from response_history where parent not in (select ID from app_queue)";
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = sql;
                    dbCmd.ExecuteNonQuery();
                }
            }

            
        }

        /// <summary>
        /// Cancella l'entry
        /// </summary>
        public void Delete(string Type, int LastDayToPreserve, string ProjectName)
        {

            // The same age-based delete as the overload above, limited by type and project instead
            // of status. An empty Type or ProjectName leaves that condition out, and orphaned
            // history rows are removed afterwards.
            using (var Connection = this.CreateConnection())
            {
                string sql = "delete from app_queue WHERE (date(ifnull(date_upd,'1999-01-01')) < date('" + DateTime.Now.ToString("yyyy-MM-dd") +"'" ;
                sql += ",'-" + LastDayToPreserve.ToString() + " days'))"; 

                if (!String.IsNullOrEmpty(Type))
                {
                    sql += " AND ( q_type = @q_type)";
                }

                if (!String.IsNullOrEmpty(ProjectName))
                {
                    // The project condition and its parameter are added under the same check, so
                    // the SQL text and the bound parameters always match.
                    sql += " AND q_project_name = @q_project_name";
                }


                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = sql;
                    if (!String.IsNullOrEmpty(Type))
                    {
                        dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_type", DbType.String));
                        dbCmd.Parameters["@q_type"].Value = Type;
                    }
                    if (!String.IsNullOrEmpty(ProjectName))
                    {
                        dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_project_name", DbType.String));
                        dbCmd.Parameters["@q_project_name"].Value = ProjectName;
                    }
                    dbCmd.ExecuteNonQuery();
                }

                sql = "delete from response_history where parent not in (select ID from app_queue)";
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = sql;
                    dbCmd.ExecuteNonQuery();
                }
            }

            
        }

        /// <summary>
        /// cancella l'entry
        /// </summary>
        /// <param name="ProjectName">Nome del progetto delle ricette da cancellare.</param>
        public void DeleteAllPrescriptionByProjectName(string ProjectName)
        {

            // Deletes every app_queue row of one project, whatever its age or status. A null name
            // is bound as an empty string. No history rows are deleted here.
            using (var Connection = this.CreateConnection())
            {
                string sql = "delete from app_queue WHERE q_project_name = @q_project_name";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = sql;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@q_project_name", DbType.String));
                    dbCmd.Parameters["@q_project_name"].Value = ProjectName ?? string.Empty;
                    dbCmd.ExecuteNonQuery();
                }
            }


        }

        /// <summary>
        /// Deletes all history rows of one parent and leaves the queue row in place. Pair it with
        /// Delete(Id) to remove an entry completely.
        /// </summary>
        public void DeleteRHChild(string Id)
        {
            if (string.IsNullOrEmpty(Id))
                throw new Exception("Entita' non specificata");

            using (var Connection = this.CreateConnection())
            {

                string SQL_ACTIVE = "delete from response_history WHERE parent=@ID";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_ACTIVE;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@ID", System.Data.DbType.String));
                    dbCmd.Parameters["@ID"].Value = Id;
                    dbCmd.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Deletes rows whose date_ins is more than day days old, measured in fractional days as
        /// the julianday difference from local now. For example, with day 3 a row inserted 3.5 days
        /// ago is removed and one inserted 2.9 days ago is kept. A null date_ins gives a null
        /// difference, so such rows are never deleted here.
        /// </summary>
        public void DeleteOldItem(int day)
        {
            // Negative ages are rejected. A value of 0 removes every row whose date_ins lies
            // before the present moment.
            if (day < 0)
                throw new Exception("Entita' non specificata");

            using (var Connection = this.CreateConnection())
            {

                string SQL_ACTIVE = "delete from app_queue where (julianday('now','localtime') - julianday(date_ins)) > @D";

                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = SQL_ACTIVE;
                    dbCmd.Parameters.Add(this.CreateParameter(dbCmd, "@D", System.Data.DbType.Int32));
                    dbCmd.Parameters["@D"].Value = day;
                    dbCmd.ExecuteNonQuery();
                }
            }
        }
        


        /// <summary>
        /// Restituisce il numero di record in base ai filtri.
        /// </summary>
        /// <param name="Statuses">Stati</param>
        /// <param name="Users">Utenti</param>
        /// <param name="RecordTypes">Tipologie</param>
        /// <returns></returns>
        public int GetCount(List<string> Statuses, List<IdMwUser> Users, List<string> RecordTypes)
        {
            // Counts app_queue rows with the same filter rules as the list Get: each non-empty
            // list adds one condition, and the conditions are joined with AND. Without filters it
            // counts every row.
            List<string> filters = new List<string>();

            if (Statuses != null && Statuses.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(Statuses, "q_status"));
            }

            if (Users != null && Users.Count > 0)
            {
                List<string> UserIds = new List<string>();

                foreach (IdMwUser item in Users)
                {
                    UserIds.Add(item.IdEsa);
                }

                filters.Add(this.CreateSQLFilter(UserIds, "q_userid"));
            }

            if (RecordTypes != null && RecordTypes.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(RecordTypes, "q_type"));
            }

            string sql = "select count(*) from app_queue";

            if (filters.Count > 0)
            {
                sql = sql + " WHERE ";
            }

            for (int f = 0; f < filters.Count; f++)
            {
                if (f > 0)
                    sql = sql + " AND ";
                sql = sql + filters[f];
            }

            using (var Connection = this.CreateConnection())
            {
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = sql;

                    // count(*) always returns a single row, so ExecuteScalar has a value even when
                    // nothing matches, and the method then returns 0.
                    return Convert.ToInt32(dbCmd.ExecuteScalar());
                }
            }
        }


        /// <summary>
        /// Same as the three-list count, with a project condition added last.
        /// </summary>
        public int GetCount(List<string> Statuses, List<IdMwUser> Users, List<string> RecordTypes, List<string> Projects)
        {
            List<string> filters = new List<string>();

            if (Statuses != null && Statuses.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(Statuses, "q_status"));
            }

            if (Users != null && Users.Count > 0)
            {
                List<string> UserIds = new List<string>();

                foreach (IdMwUser item in Users)
                {
                    UserIds.Add(item.IdEsa);
                }

                filters.Add(this.CreateSQLFilter(UserIds, "q_userid"));
            }

            if (RecordTypes != null && RecordTypes.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(RecordTypes, "q_type"));
            }

            if (Projects != null && Projects.Count > 0)
            {
                filters.Add(this.CreateSQLFilter(Projects, "q_project_name"));
            }

            string sql = "select count(*) from app_queue";

            if (filters.Count > 0)
            {
                sql = sql + " WHERE ";
            }

            for (int f = 0; f < filters.Count; f++)
            {
                if (f > 0)
                    sql = sql + " AND ";
                sql = sql + filters[f];
            }

            using (var Connection = this.CreateConnection())
            {
                using (var dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = sql;

                    // The count is converted to int; an empty filter set counts the whole table.
                    return Convert.ToInt32(dbCmd.ExecuteScalar());
                }
            }
        }
    }
}
