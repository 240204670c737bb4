using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Beans;
using Beans.Commons;
using Npgsql;
using Utility;

namespace MilleBridge.Queue
{
    /// <summary>
    /// The queue consumer's entries (app_queue, q_* columns) and their response history in the host
    /// database: the PostgreSQL counterpart of Elvetia.Queue.Consumer.Dao.SQLiteQueueDao, with the
    /// same filter rules (a leading "!" excludes, "&gt;"/"&lt;" compare, "between" takes two values).
    /// </summary>
    public partial class QueueConsumerDao : IDisposable
    {
        private const string Columns = "q_data, q_response, q_mail_address, p_mobile_number, q_status, date_upd, id, q_cerificate_name, q_blob, date_send, q_protocol, q_type, q_subtype, q_userid, q_prescriptionid, date_ins, q_data_send, q_project_name";
        private const string ThalesProject = "THALES";
        private readonly MilleDbStorage _storage;

        public QueueConsumerDao(DBConnectionParams connectionParams)
        {
            _storage = new MilleDbStorage(connectionParams);
        }

        /// <summary>Inserts the entry; a missing Id gets a new Guid and a missing DateIns the current time, both written back.</summary>
        public QueueEntry Create(QueueEntry entry)
        {
            if (string.IsNullOrEmpty(entry.Id))
                entry.Id = Guid.NewGuid().ToString();
            if (!entry.DateIns.HasValue)
                entry.DateIns = DateTime.Now;
            Execute("INSERT INTO app_queue (" + Columns + ") VALUES (" + string.Join(", ", Columns.Split(',').Select(c => "@" + c.Trim())) + ")", Parameters(entry));
            return entry;
        }

        /// <summary>Rewrites the entry matched by Id, stamping DateUpd with the current time.</summary>
        public QueueEntry Update(QueueEntry entry)
        {
            if (string.IsNullOrEmpty(entry.Id))
                throw new Exception("Entita' non trovata");
            entry.DateUpd = DateTime.Now;
            var sets = Columns.Split(',').Select(c => c.Trim()).Where(c => c != "id").Select(c => c + " = @" + c);
            Execute("UPDATE app_queue SET " + string.Join(", ", sets) + " WHERE id = @id", Parameters(entry));
            return entry;
        }

        /// <summary>Adds a response_history row (new Guid) for the entry's current response and status.</summary>
        public void UpdateHistory(QueueEntry entry)
        {
            Execute("INSERT INTO response_history (parent, q_response, q_status, date_upd, id) VALUES (@parent, @r, @s, @d, @id)",
                P("parent", entry.Id), P("r", entry.Response), P("s", entry.Status), P("d", entry.DateUpd), P("id", Guid.NewGuid().ToString()));
        }

        public QueueEntry Get(string id)
        {
            return Select("id = @v", id).FirstOrDefault();
        }

        public QueueEntry GetByProtocol(string protocol)
        {
            return Select("q_protocol = @v", protocol).FirstOrDefault();
        }

        /// <summary>
        /// Entries matching every non-empty list; <paramref name="intervalDates"/> bounds date_send
        /// (two dates: MinValue leaves that end open, the end day is included whole).
        /// </summary>
        public List<QueueEntry> Get(List<string> projects, List<string> statuses, List<string> recordTypes, List<IdMwUser> usersIdMw,
            List<string> certificateNames = null, List<string> orderBy = null, List<DateTime> intervalDates = null, List<string> subTypes = null)
        {
            var f = new Filter();
            f.Add(projects, "q_project_name");
            f.Add(statuses, "q_status");
            f.Add(recordTypes, "q_type");
            f.Add(usersIdMw?.Select(u => u.IdEsa).ToList(), "q_userid");
            f.Add(certificateNames, "q_cerificate_name");
            if (intervalDates != null && intervalDates.Count > 0)
            {
                DateTime from = intervalDates[0], to = intervalDates.Count == 2 ? intervalDates[1] : DateTime.MinValue;
                if (intervalDates.Count != 2 || from != DateTime.MinValue)
                    f.Add("date_send >= @" + f.Param(from.Date));
                if (to != DateTime.MinValue)
                    f.Add(from != DateTime.MinValue ? "date_send <= @" + f.Param(to.Date.AddDays(1).AddTicks(-1)) : "date_send < @" + f.Param(to));
            }
            f.Add(subTypes, "q_subtype");
            var order = orderBy != null && orderBy.Count > 0 ? " ORDER BY " + string.Join(", ", orderBy.Select(OrderTerm)) : "";
            return Read("SELECT * FROM app_queue" + f.Where + order, f.Parameters);
        }

        public int GetCount(List<string> statuses, List<IdMwUser> users, List<string> recordTypes)
        {
            return GetCount(statuses, users, recordTypes, null, null);
        }

        public int GetCount(List<string> statuses, List<IdMwUser> users, List<string> recordTypes, List<string> projects, List<string> subTypes)
        {
            var f = new Filter();
            f.Add(statuses, "q_status");
            f.Add(users?.Select(u => u.IdEsa).ToList(), "q_userid");
            f.Add(recordTypes, "q_type");
            f.Add(projects, "q_project_name");
            f.Add(subTypes, "q_subtype");
            return Convert.ToInt32(Scalar("SELECT count(*) FROM app_queue" + f.Where, f.Parameters));
        }

        /// <summary>1 when the latest THALES entry (by date_upd) is in error ("E"), else 0.</summary>
        public int GetLastThalesIsError()
        {
            var status = Scalar("SELECT q_status FROM app_queue WHERE q_project_name = @p ORDER BY date_upd DESC NULLS LAST LIMIT 1", P("p", ThalesProject)) as string;
            return status == "E" ? 1 : 0;
        }

        public void Delete(string id)
        {
            if (string.IsNullOrEmpty(id))
                throw new Exception("Entita' non specificata");
            Execute("DELETE FROM app_queue WHERE id = @id", P("id", id));
        }

        /// <summary>Removes entries of the type (all types when empty) last updated more than the given days ago, limited to the statuses flagged (all when none).</summary>
        public void Delete(string type, bool sended, bool warning, bool error, int lastDayToPreserve)
        {
            Delete(null, type, null, sended, warning, error, lastDayToPreserve);
        }

        /// <summary>Removes every entry of the user (IdEsa) in the project, of the type when given.</summary>
        public void Delete(string userIdEsa, string type, string projectName)
        {
            Delete(userIdEsa, type, projectName, false, false, false, -1);
        }

        /// <summary>
        /// Removes entries by user (IdEsa), type and project (each only when given), flagged statuses
        /// (S/W/E, all when none) and age in days (none when negative); then the orphaned history.
        /// </summary>
        public void Delete(string userIdEsa, string type, string projectName, bool sended, bool warning, bool error, int lastDayToPreserve)
        {
            var f = new Filter();
            if (lastDayToPreserve >= 0)
                f.Add("coalesce(date_upd, '1999-01-01') < @" + f.Param(DateTime.Today.AddDays(-lastDayToPreserve)));
            if (!string.IsNullOrEmpty(userIdEsa)) f.Add("q_userid = @" + f.Param(userIdEsa));
            if (!string.IsNullOrEmpty(type)) f.Add("q_type = @" + f.Param(type));
            if (!string.IsNullOrEmpty(projectName)) f.Add("q_project_name = @" + f.Param(projectName));
            var statuses = new[] { sended ? "S" : null, warning ? "W" : null, error ? "E" : null }.Where(s => s != null).ToList();
            if (statuses.Count > 0)
                f.Add("q_status = ANY(@" + f.Param(statuses.ToArray()) + ")");
            Execute("DELETE FROM app_queue" + f.Where, f.Parameters);
            Execute("DELETE FROM response_history WHERE parent NOT IN (SELECT id FROM app_queue)");
        }

        public void DeleteAllPrescriptionByProjectName(string projectName)
        {
            Execute("DELETE FROM app_queue WHERE q_project_name = @p", P("p", projectName ?? string.Empty));
        }

        /// <summary>Creates the queue tables when missing.</summary>
        public void CheckDb()
        {
            Execute("CREATE TABLE IF NOT EXISTS app_queue (id text PRIMARY KEY, q_data text, q_response text, q_mail_address text, p_mobile_number text, q_status text, date_upd timestamp, " +
                    "q_cerificate_name text, q_blob bytea, date_send timestamp, q_protocol text, q_type text, q_subtype text, q_userid text, q_prescriptionid text, date_ins timestamp, q_data_send text, q_project_name text)");
            Execute("CREATE TABLE IF NOT EXISTS response_history (id text PRIMARY KEY, parent text, q_response text, q_status text, date_upd timestamp)");
        }

        /// <summary>Creates the sync queue table (see QueueAdapter.SyncQueueDao) when missing.</summary>
        public void SyncQueue_CreateIfNotExist()
        {
            Execute("CREATE TABLE IF NOT EXISTS sync_queue (id text PRIMARY KEY, status text, direction text, type text, subtype text, patient_id text, user_id text, buffer text, time_last timestamp, date_upd timestamp)");
        }

        public void Dispose()
        {
            _storage.Dispose();
        }

        private static string OrderTerm(string term)
        {
            var parts = (term ?? string.Empty).Replace("[", "").Replace("]", "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts.Length > 2 || !parts[0].All(c => char.IsLetterOrDigit(c) || c == '_')
                || (parts.Length == 2 && !new[] { "ASC", "DESC" }.Contains(parts[1].ToUpperInvariant())))
                throw new ArgumentException("Ordinamento non valido: " + term);
            return string.Join(" ", parts);
        }

        private static NpgsqlParameter[] Parameters(QueueEntry e)
        {
            return new[]
            {
                P("q_data", e.Data), P("q_response", e.Response), P("q_mail_address", e.MailAddress), P("p_mobile_number", e.MobileNumber),
                P("q_status", e.Status), P("date_upd", e.DateUpd), P("id", e.Id), P("q_cerificate_name", e.CertificateName), P("q_blob", e.Blob),
                P("date_send", e.DateSend), P("q_protocol", e.Protocol), P("q_type", e.RecordType), P("q_subtype", e.Subtype),
                P("q_userid", e.UserIdMw.IdEsa), P("q_prescriptionid", e.PrescriptionId), P("date_ins", e.DateIns), P("q_data_send", e.DataSend),
                P("q_project_name", e.ProjectName),
            };
        }

        private static QueueEntry ToEntry(IDataRecord r)
        {
            string S(string c) => r[c] as string;
            DateTime? D(string c) => r[c] as DateTime?;
            return new QueueEntry
            {
                Id = S("id"), Data = S("q_data"), Response = S("q_response"), MailAddress = S("q_mail_address"), MobileNumber = S("p_mobile_number"),
                Status = S("q_status"), DateUpd = D("date_upd"), CertificateName = S("q_cerificate_name"), Blob = r["q_blob"] as byte[],
                DateSend = D("date_send"), Protocol = S("q_protocol"), RecordType = S("q_type"), Subtype = S("q_subtype"),
                UserIdMw = string.IsNullOrEmpty(S("q_userid")) ? null : new IdMwUser(S("q_userid")), PrescriptionId = S("q_prescriptionid"),
                DateIns = D("date_ins"), DataSend = S("q_data_send"), ProjectName = S("q_project_name"),
            };
        }

        private List<QueueEntry> Select(string where, string value)
        {
            return Read("SELECT * FROM app_queue WHERE " + where, P("v", value));
        }

        private List<QueueEntry> Read(string sql, params NpgsqlParameter[] parameters)
        {
            return _storage.Read(sql, ToEntry, parameters);
        }

        private void Execute(string sql, params NpgsqlParameter[] parameters)
        {
            _storage.Execute(sql, parameters);
        }

        private object Scalar(string sql, params NpgsqlParameter[] parameters)
        {
            return _storage.Scalar(sql, parameters);
        }

        private static NpgsqlParameter P(string name, object value)
        {
            return MilleDbStorage.P(name, value);
        }

        /// <summary>WHERE conditions joined by AND, with their parameters.</summary>
        private sealed class Filter
        {
            private readonly List<string> _conditions = new List<string>();
            public readonly List<NpgsqlParameter> List = new List<NpgsqlParameter>();

            public NpgsqlParameter[] Parameters => List.ToArray();
            public string Where => _conditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", _conditions);

            public string Param(object value)
            {
                var name = "f" + List.Count;
                List.Add(P(name, value));
                return name;
            }

            public void Add(string condition)
            {
                _conditions.Add(condition);
            }

            /// <summary>One value: "!x" is &lt;&gt;, "&gt;x"/"&lt;x" compare, else =. Several: "between" on the first takes the first two, else IN (NOT IN when the first starts with "!").</summary>
            public void Add(List<string> values, string column)
            {
                if (values == null || values.Count == 0)
                    return;
                if (values.Count == 1)
                {
                    var v = values[0];
                    var op = v.StartsWith("!") ? "<>" : v.StartsWith(">") || v.StartsWith("<") ? v.Substring(0, 1) : "=";
                    Add(column + " " + op + " @" + Param(v.Replace("!", "").Replace(">", "").Replace("<", "")));
                }
                else if (values[0].StartsWith("between"))
                    Add(column + " BETWEEN @" + Param(values[0].Replace("between", "")) + " AND @" + Param(values[1]));
                else
                    Add((values[0].StartsWith("!") ? "NOT (" : "(") + column + " = ANY(@" + Param(values.Select(v => v.Replace("!", "")).ToArray()) + "))");
            }
        }
    }
}
