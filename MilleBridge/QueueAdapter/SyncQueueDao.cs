using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Commons;
using Npgsql;
using Utility;

namespace MilleBridge.QueueAdapter
{
    /// <summary>
    /// The sync queue (table sync_queue) of Beans.Commons.SyncQueue rows: users and patients are
    /// held by their IdEsa. A row waits as "N", is taken ("P") by Pop and removed once done.
    /// </summary>
    public partial class SyncQueueDao : IDisposable
    {
        public const string StatusWaiting = "N";
        public const string StatusInProgress = "P";
        private const string NewSyncType = "startnewsync";
        private readonly MilleDbStorage _storage;

        public SyncQueueDao(DBConnectionParams connectionParams)
        {
            _storage = new MilleDbStorage(connectionParams);
        }

        /// <summary>Inserts the row, or updates it when its Id exists; a new row gets an Id and waits.</summary>
        public SyncQueue Put(SyncQueue row)
        {
            if (string.IsNullOrEmpty(row.Id))
                row.Id = Guid.NewGuid().ToString();
            if (string.IsNullOrEmpty(row.Status))
                row.Status = StatusWaiting;
            row.TimeLast = row.DateUpd = DateTime.Now;
            if (Execute("UPDATE sync_queue SET " + Sets + " WHERE id = @id", Parameters(row)) == 0)
                Execute("INSERT INTO sync_queue (id, status, direction, type, subtype, patient_id, user_id, buffer, time_last, date_upd) " +
                        "VALUES (@id, @status, @direction, @type, @subtype, @patient_id, @user_id, @buffer, @time_last, @date_upd)", Parameters(row));
            return row;
        }

        public void Update(SyncQueue row)
        {
            row.TimeLast = DateTime.Now;
            Execute("UPDATE sync_queue SET " + Sets + " WHERE id = @id", Parameters(row));
        }

        /// <summary>Takes the user's oldest waiting row, marking it in progress; null when none waits.</summary>
        public SyncQueue Pop(IdMwUser user)
        {
            var rows = Read("UPDATE sync_queue SET status = @p, time_last = now() WHERE id = (SELECT id FROM sync_queue WHERE user_id = @u AND status = @n " +
                            "ORDER BY date_upd, id LIMIT 1 FOR UPDATE SKIP LOCKED) RETURNING *",
                P("p", StatusInProgress), P("u", user.IdEsa), P("n", StatusWaiting));
            return rows.FirstOrDefault();
        }

        /// <summary>Puts the user's rows in progress back to waiting.</summary>
        public void Reset(string userIdEsa)
        {
            Reset(userIdEsa, StatusInProgress, 0);
        }

        /// <summary>Puts rows of that status back to waiting once untouched for the given minutes; an empty user means every user.</summary>
        public void Reset(string userIdEsa, string status, int minutes)
        {
            Execute("UPDATE sync_queue SET status = @n WHERE status = @s AND time_last <= now() - make_interval(mins => @m) AND (@u = '' OR user_id = @u)",
                P("n", StatusWaiting), P("s", status), P("m", minutes), P("u", userIdEsa ?? string.Empty));
        }

        public bool Delete(string id)
        {
            return Execute("DELETE FROM sync_queue WHERE id = @id", P("id", id)) > 0;
        }

        public void DeleteByPatientId(string patientIdEsa)
        {
            Execute("DELETE FROM sync_queue WHERE patient_id = @p", P("p", patientIdEsa));
        }

        /// <summary>Rows whose user, patient or type is the key, oldest first.</summary>
        public List<SyncQueue> GetList(string key)
        {
            return Read("SELECT * FROM sync_queue WHERE user_id = @k OR patient_id = @k OR type = @k ORDER BY date_upd, id", P("k", key));
        }

        public List<SyncQueue> GetList(IdMwUser user)
        {
            return GetList(user.IdEsa);
        }

        /// <summary>Queues the one-shot row that asks for a full new sync of the user.</summary>
        public void AddRowForNewSync(IdMwUser user)
        {
            Put(new SyncQueue { Type = NewSyncType, UserId = user.IdEsa });
        }

        public void Dispose()
        {
            _storage.Dispose();
        }

        private const string Sets = "status = @status, direction = @direction, type = @type, subtype = @subtype, patient_id = @patient_id, user_id = @user_id, buffer = @buffer, time_last = @time_last, date_upd = @date_upd";

        private static NpgsqlParameter[] Parameters(SyncQueue r)
        {
            return new[]
            {
                P("id", r.Id), P("status", r.Status), P("direction", r.Direction), P("type", r.Type), P("subtype", r.SubType), P("patient_id", r.PatientId),
                P("user_id", r.UserId), P("buffer", r.Buffer), P("time_last", r.TimeLast), P("date_upd", r.DateUpd),
            };
        }

        private List<SyncQueue> Read(string sql, params NpgsqlParameter[] parameters)
        {
            return _storage.Read(sql, r => new SyncQueue
            {
                Id = r["id"] as string, Status = r["status"] as string, Direction = r["direction"] as string, Type = r["type"] as string,
                SubType = r["subtype"] as string, PatientId = r["patient_id"] as string, UserId = r["user_id"] as string, Buffer = r["buffer"] as string,
                TimeLast = r["time_last"] as DateTime? ?? DateTime.MinValue, DateUpd = r["date_upd"] as DateTime? ?? DateTime.MinValue,
            }, parameters);
        }

        private int Execute(string sql, params NpgsqlParameter[] parameters)
        {
            return _storage.Execute(sql, parameters);
        }

        private static NpgsqlParameter P(string name, object value)
        {
            return MilleDbStorage.P(name, value);
        }
    }
}
