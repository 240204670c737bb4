using System;
using System.Collections.Generic;
using System.Linq;
using MilleBridge.DBModel;
using SyncMLContract;

namespace MilleBridge
{
    /// <summary>Sync client (133 SyncClient): new tokens, the doctor's patients changed since a token, prescription queue status.</summary>
    public partial class MilleDbStorage
    {
        /// <summary>A token not yet stored, released at 1 Jan 1900 (nothing synced yet).</summary>
        public static gettoni GetNewToken(string codice, string origine, TipoGettone tipo)
        {
            return new gettoni { gettone_id = codice, origine = origine, tipo = tipo.ToString(), time_rilascio = new DateTime(1900, 1, 1) };
        }

        /// <summary>Deletes the tokens of the code, origin and type released after the given one; returns how many.</summary>
        public int DeleteGettoni(gettoni after, string codice, string origine, TipoGettone tipo)
        {
            return Execute("DELETE FROM gettoni WHERE gettone_id = @c AND origine = @o AND tipo = @t AND time_rilascio > @r",
                P("c", codice), P("o", origine), P("t", tipo.ToString()), P("r", after.time_rilascio));
        }

        /// <summary>Codes of the doctor's patients (all patients when ownOnly is false).</summary>
        public List<string> GetPatientsCodeToSync(string userid, bool ownOnly = true)
        {
            return Read("SELECT codice FROM nos_002" + (ownOnly ? " WHERE pa_medi = @u" : "") + " ORDER BY codice", r => r.GetString(0), P("u", userid));
        }

        /// <summary>Codes of the doctor's patients with a row changed after the given time.</summary>
        public List<string> FindPatientToSyncByMaxTimeLast(string userid, DateTime timeRilascio, bool ownOnly)
        {
            return GetPatientsCodeToSync(userid, ownOnly).Where(c => IsPatientToSyncByMaxTimeLast(c, timeRilascio)).ToList();
        }

        /// <summary>As FindPatientToSyncByMaxTimeLast, with the patients' rows.</summary>
        public List<pazienti> FindPatientsDetailToSyncByMaxTimeLast(string userid, DateTime timeRilascio, bool ownOnly)
        {
            var codes = FindPatientToSyncByMaxTimeLast(userid, timeRilascio, ownOnly);
            return Query<pazienti>("SELECT * FROM pazienti WHERE codice = ANY(@c) ORDER BY codice", P("c", codes.ToArray()));
        }

        /// <summary>
        /// The prescription queue rows in the given status (at most limit), as the cloud upload sends
        /// them: {"app_queue": rows as JSON}. The remaining arguments are the caller's options of the
        /// upload (printed rows, dataset kind, status to set afterwards), applied by the cloud.
        /// </summary>
        public string GetPrescriptions(string userId, string status, int limit, bool printed, int kind, string newStatus)
        {
            var rows = Query<app_queue>("SELECT * FROM app_queue WHERE status::text = @s ORDER BY time_last LIMIT @l", P("s", status), P("l", limit));
            return new Newtonsoft.Json.Linq.JObject { ["app_queue"] = Newtonsoft.Json.JsonConvert.SerializeObject(rows) }.ToString();
        }

        /// <summary>Holds the lock for a number of minutes given as a double (031/099 pass 5d); whole minutes, rounded up.</summary>
        public void SyncMLInProgressSet(SyncLockType type, string codice, double minutes)
        {
            SyncMLInProgressSet(type, codice, (int)Math.Ceiling(minutes));
        }

        /// <summary>A warning the host shows on the patient (the patient option "avviso"), left by the user.</summary>
        public bool InsertMessageForPatient(string message, Beans.IdMwPatient patient, Beans.IdMwUser user)
        {
            return POPT_Set(user.IdStr, patient.IdStr, "avviso", message);
        }

        /// <summary>The latest release time of the patient's tokens, or null when it has none (014 NewSync).</summary>
        public DateTime? GetMaxTimeRilascioGettone(string userid, string codice)
        {
            object max = Scalar("SELECT max(time_rilascio) FROM gettoni WHERE gettone_id = @c", P("c", codice));
            return max is DateTime time ? time : (DateTime?)null;
        }

        /// <summary>
        /// Removes the patient with its clinical rows and tokens, and its family when no other patient
        /// belongs to it (014 NewSync, guest's patients already on the cloud); true when removed.
        /// </summary>
        public bool DeletePatient(string codice, string codFam, object options)
        {
            if (!new Adapter.PazienteAdapter(ConnectionParams).DeletePatient(codice, true))
                return false;
            DeleteGettoni(codice);
            if (!string.IsNullOrEmpty(codFam))
                Execute("DELETE FROM famiglie WHERE cod_fam = @f AND NOT EXISTS (SELECT 1 FROM nos_002 WHERE cod_fam = @f)", P("f", codFam));
            return true;
        }

        /// <summary>Removes the user's patient warnings containing that text, of one patient or (null) of all.</summary>
        public int DeleteMessageForPatient(string message, Beans.IdMwPatient patient, Beans.IdMwUser user)
        {
            return Execute("DELETE FROM paz_opzioni WHERE opzione = 'avviso' AND userid = @u AND valore ILIKE '%' || @m || '%' AND (@p::text IS NULL OR codice = @p)",
                P("u", user.IdStr), P("m", message), P("p", (object)patient?.IdStr ?? DBNull.Value));
        }

        /// <summary>Sets the status (and, when given, the printed flag) of the prescription queue rows.</summary>
        public int UpdateAppQueueData(List<Guid> ids, bool? printed, int status)
        {
            return Execute("UPDATE app_queue SET status = @s, printed = COALESCE(@p, printed), time_last = now() WHERE id = ANY(@ids)",
                P("s", status), P("p", (object)printed ?? DBNull.Value), P("ids", ids.Select(i => i.ToString()).ToArray()));
        }
    }
}
