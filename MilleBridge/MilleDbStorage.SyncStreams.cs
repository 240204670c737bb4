using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Beans;
using MilleBridge.DBModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Npgsql;
using SyncMLContract;

namespace MilleBridge
{
    /// <summary>Sync streams (151 SyncMLLibCommon): rows of the host tables as JSON keyed by table name, tokens, delstory, versions.</summary>
    public partial class MilleDbStorage
    {
        private const string VersionKey = "versione\\";
        private const string ProgressKey = "progress\\";

        public event NotifyRecordAffectedEventHandler NotifyRecordAffected;

        public void HandleEvent(object sender, RecordArgs e)
        {
            NotifyRecordAffected?.Invoke(sender ?? this, e);
        }

        #region save
        /// <summary>As SaveMillewinBeans; rows sent under a sync name (users_for_sync, nos_0022) go to their table, time_last set to the release time when asked.</summary>
        public int SaveMillewinBeans(List<object> beans, DateTime timeStart, DateTime timeRilascio, bool updateTimeLast, bool forceInsert, bool notify)
        {
            return SaveMillewinBeans(PrepareRows(beans, timeRilascio, updateTimeLast), timeStart, timeRilascio);
        }

        public bool SaveBeans(object beans, DateTime timeRilascio, bool updateTimeLast)
        {
            return SaveBeans(PrepareRows(new List<object> { beans }, timeRilascio, updateTimeLast));
        }

        public void Save(gettoni gettone)
        {
            if (!SaveBeans(gettone))
                throw new InvalidOperationException(LastError);
        }


        public int SetFigura(figure figura)
        {
            return SaveBeans(figura) ? 1 : 0;
        }

        private static List<object> PrepareRows(List<object> beans, DateTime timeRilascio, bool updateTimeLast)
        {
            var rows = new List<object>();
            foreach (var b in beans ?? new List<object>())
                foreach (var row in b is IEnumerable list && !(b is string) ? list.Cast<object>() : new[] { b })
                {
                    object r = row is users_for_sync ? JObject.FromObject(row).ToObject<users>()
                             : row is nos_0022 ? JObject.FromObject(row).ToObject<nos_002>() : row;
                    var tl = r.GetType().GetProperty("time_last");
                    if (updateTimeLast && tl != null && (tl.PropertyType == typeof(DateTime) || tl.PropertyType == typeof(DateTime?)))
                        tl.SetValue(r, timeRilascio);
                    rows.Add(r);
                }
            return rows;
        }
        #endregion

        #region stream loads
        /// <summary>Rows of the table as JSON objects (column -> value); empty when the table is missing.</summary>
        private JArray LoadRows(string table, string where, params NpgsqlParameter[] parameters)
        {
            if (!TableExists(table))
                return new JArray();
            return new JArray(Read("SELECT * FROM " + table + (string.IsNullOrEmpty(where) ? "" : " WHERE " + where), r =>
            {
                var o = new JObject();
                for (int i = 0; i < r.FieldCount; i++)
                    o[r.GetName(i)] = r.IsDBNull(i) ? JValue.CreateNull() : JToken.FromObject(r.GetValue(i));
                return o;
            }, parameters).Cast<object>().ToArray());
        }

        private bool TableExists(string table)
        {
            return Convert.ToInt32(Scalar("SELECT count(*) FROM information_schema.tables WHERE table_name = @t", P("t", table))) > 0;
        }

        private bool HasColumn(string table, string column)
        {
            return Convert.ToInt32(Scalar("SELECT count(*) FROM information_schema.columns WHERE table_name = @t AND column_name = @c", P("t", table), P("c", column))) > 0;
        }

        /// <summary>The stream: one entry per table, each the JSON text of its rows.</summary>
        private static string Stream(IEnumerable<KeyValuePair<string, JArray>> tables)
        {
            var obj = new JObject();
            foreach (var t in tables)
                obj[t.Key] = t.Value.ToString(Formatting.None);
            return obj.ToString(Formatting.None);
        }

        /// <summary>The patient's rows in every host table keyed by codice, changed after the release time.</summary>
        public string PatientLoad(string patientId, DateTime timeRilascio)
        {
            var tables = Read("SELECT DISTINCT table_name FROM information_schema.columns WHERE column_name = 'codice' AND table_schema = 'public' " +
                              "AND table_name NOT IN ('delstory', 'gettoni', 'paz_opzioni') ORDER BY 1", r => r.GetString(0));
            var res = new List<KeyValuePair<string, JArray>>();
            foreach (var t in tables)
            {
                var where = "codice = @c" + (HasColumn(t, "time_last") && t != "pazienti" && t != "nos_002" ? " AND (time_last IS NULL OR time_last > @t)" : "");
                var rows = LoadRows(t, where, P("c", patientId), P("t", timeRilascio));
                if (rows.Count > 0)
                    res.Add(new KeyValuePair<string, JArray>(t, rows));
            }
            if (!res.Any(t => t.Key == "pazienti"))
                return string.Empty;
            return Stream(res);
        }

        public string PatientDelStoryLoad(string patientOrUserId, DateTime timeRilascio)
        {
            var rows = LoadRows("delstory", "(codice = @c OR userid = @c) AND (time_last IS NULL OR time_last > @t) ORDER BY time_last", P("c", patientOrUserId), P("t", timeRilascio));
            return rows.Count == 0 ? string.Empty : Stream(new[] { new KeyValuePair<string, JArray>("delstory", rows) });
        }

        public string PatientDeletedDelStoryLoad(string userid, DateTime timeRilascio)
        {
            var rows = LoadRows("delstory", "userid = @u AND tabella IN ('pazienti', 'accorpa_pazienti') AND (time_last IS NULL OR time_last > @t) ORDER BY time_last", P("u", userid), P("t", timeRilascio));
            return Stream(new[] { new KeyValuePair<string, JArray>("delstory", rows) });
        }

        public string TableDelStoryLoad(string userId, List<string> tables, DateTime timeRilascio)
        {
            var rows = LoadRows("delstory", "userid = @u AND tabella = ANY(@tb) AND (time_last IS NULL OR time_last > @t) ORDER BY time_last",
                P("u", userId), new NpgsqlParameter("tb", (tables ?? new List<string>()).ToArray()), P("t", timeRilascio));
            return Stream(new[] { new KeyValuePair<string, JArray>("delstory", rows) });
        }

        public List<delstory> TableDelStoryAgendaLoad(List<string> rowids)
        {
            return Query<delstory>("SELECT * FROM delstory WHERE tabella = 'agenda' AND codice = ANY(@r)", new NpgsqlParameter("r", (rowids ?? new List<string>()).ToArray()));
        }

        /// <summary>Applies deletions received from the partner: removes the rows they name and records them.</summary>
        public int ProcessDelStoryBeans(List<delstory> list)
        {
            return InTransaction((cnn, tx) =>
            {
                int n = 0;
                foreach (var d in list)
                {
                    string table = d.tabella == "accorpa_pazienti" ? "pazienti" : d.tabella;
                    if (!string.IsNullOrEmpty(table) && Convert.ToInt32(new NpgsqlCommand("SELECT count(*) FROM information_schema.tables WHERE table_name = @t", cnn, tx) { Parameters = { P("t", table) } }.ExecuteScalar()) > 0)
                    {
                        bool byRow = !string.IsNullOrEmpty(d.riga_id);
                        using (var cmd = new NpgsqlCommand("DELETE FROM " + table + " WHERE " + (byRow ? "rowid = @k" : "codice = @k"), cnn, tx))
                        {
                            cmd.Parameters.Add(P("k", byRow ? d.riga_id : d.codice));
                            n += cmd.ExecuteNonQuery();
                        }
                    }
                    Upsert(cnn, tx, d);
                }
                return n;
            }, -1);
        }

        public string UserLoad(string userId, DateTime myReleaseTime, DateTime oppositeReleaseTime)
        {
            var users = LoadRows("users", "userid = @u", P("u", userId));
            if (users.Count == 0)
                return string.Empty;
            return Stream(new[]
            {
                new KeyValuePair<string, JArray>("users_for_sync", users),
                new KeyValuePair<string, JArray>("user_opzioni", LoadRows("user_opzioni", "userid = @u", P("u", userId))),
                new KeyValuePair<string, JArray>("phone", LoadRows("phone", "utente = @u", P("u", userId))),
            });
        }

        public string FullUserLoad(string codiceFiscale)
        {
            var users = LoadRows("users", "ut_cf = @cf", P("cf", codiceFiscale));
            var ids = users.Select(u => (string)u["userid"]).ToArray();
            return Stream(new[]
            {
                new KeyValuePair<string, JArray>("users", users),
                new KeyValuePair<string, JArray>("user_opzioni", LoadRows("user_opzioni", "userid = ANY(@u)", new NpgsqlParameter("u", ids))),
            });
        }

        public string AgendaeLoad(string userId, DateTime myReleaseTime, DateTime oppositeReleaseTime)
        {
            var agendae = LoadRows("agendae", "rowid IN (SELECT agenda_id FROM crossage WHERE userid = @u) AND (time_last IS NULL OR time_last > @t)", P("u", userId), P("t", myReleaseTime));
            var crossage = LoadRows("crossage", "userid = @u AND (time_last IS NULL OR time_last > @t)", P("u", userId), P("t", myReleaseTime));
            if (agendae.Count == 0 && crossage.Count == 0)
                return string.Empty;
            return Stream(new[] { new KeyValuePair<string, JArray>("agendae", agendae), new KeyValuePair<string, JArray>("crossage", crossage) });
        }

        /// <summary>Prescriptions (app_queue) changed after the release time, not in the given statuses, oldest first.</summary>
        public string GetPrescriptions(string userId, DateTime myReleaseTime, DateTime oppositeReleaseTime, List<string> notInStatus, int limit, out DateTime newReleaseTime)
        {
            var rows = Query<app_queue>("SELECT * FROM app_queue WHERE time_last > @t AND NOT (status::text = ANY(@s)) ORDER BY time_last LIMIT @l",
                P("t", myReleaseTime), new NpgsqlParameter("s", (notInStatus ?? new List<string>()).ToArray()), P("l", limit));
            newReleaseTime = rows.Count > 0 ? rows.Last().time_last ?? myReleaseTime : myReleaseTime;
            return rows.Count > 0 ? JsonConvert.SerializeObject(rows) : string.Empty;
        }

        public JObject SystemTableLoad(List<OptionSync> tables)
        {
            var obj = new JObject();
            foreach (var opt in tables)
                obj[opt.TableName] = LoadRows(opt.TableName, opt.WhereCondition);
            return obj;
        }

        public bool SystemTablesTruncate(List<string> systemTables)
        {
            return InTransaction((cnn, tx) =>
            {
                foreach (var t in systemTables)
                    new NpgsqlCommand("DELETE FROM " + t, cnn, tx).ExecuteNonQuery();
                return true;
            }, false);
        }

        public int StoreSystemTable(List<dynamic> beans, bool mustTruncate, string whereCondition)
        {
            return InTransaction((cnn, tx) =>
            {
                int n = 0;
                foreach (object row in beans)
                    n += Upsert(cnn, tx, row);
                return n;
            }, -1);
        }
        #endregion

        #region tokens and patients
        public List<gettoni> GettoniGet(string codice, string origine, TipoGettone tipo)
        {
            return Query<gettoni>("SELECT * FROM gettoni WHERE gettone_id = @c AND origine = @o AND tipo = @t ORDER BY time_rilascio DESC",
                P("c", codice), P("o", origine), P("t", tipo.ToString()));
        }

        public int DeleteGettoni(string codice)
        {
            return Execute("DELETE FROM gettoni WHERE gettone_id = @c", P("c", codice));
        }

        /// <summary>True when a row of the patient changed after the given time.</summary>
        public bool IsPatientToSyncByMaxTimeLast(string codice, DateTime timeRilascio)
        {
            var tables = Read("SELECT table_name FROM information_schema.columns WHERE column_name = 'codice' AND table_schema = 'public' " +
                              "AND table_name IN (SELECT table_name FROM information_schema.columns WHERE column_name = 'time_last')", r => r.GetString(0));
            return tables.Any(t => Convert.ToInt32(Scalar("SELECT count(*) FROM " + t + " WHERE codice = @c AND time_last > @t", P("c", codice), P("t", timeRilascio))) > 0);
        }

        /// <summary>The patient's code in nos_002 now belongs to the practitioner's list.</summary>
        public bool UpdatePa_medi(string userid, string codice)
        {
            return Execute("UPDATE nos_002 SET pa_medi = @u WHERE codice = @c", P("u", userid), P("c", codice)) > 0;
        }

        /// <summary>Another patient with the same fiscal code as the given one (hex code); codiceAltro receives its plain code.</summary>
        public bool cerca_paziente_duplicati(string patientEsa, string username, object filter, ref string codiceAltro)
        {
            string codice = new IdMwPatient(patientEsa).IdStr;
            var other = Scalar("SELECT o.codice FROM pazienti p JOIN pazienti o ON o.codice_fiscale = p.codice_fiscale AND o.codice <> p.codice " +
                               "WHERE p.codice = @c AND coalesce(p.codice_fiscale, '') <> '' ORDER BY o.codice LIMIT 1", P("c", codice)) as string;
            if (other == null)
                return false;
            codiceAltro = other;
            return true;
        }

        /// <summary>The user's row in ut_story (users no longer active), or null.</summary>
        public ut_story LoadUt_storyInfo(string userid)
        {
            return Query<ut_story>("SELECT * FROM ut_story WHERE userid = @u", P("u", userid)).FirstOrDefault();
        }

        /// <summary>Merges the slave patient into the master: its rows take the master's code, the slave is deleted and recorded in delstory.</summary>
        public bool AccorpaPazienti(string master, string slave, DateTime now, List<string> tables, bool recordDelStory = true)
        {
            // Callers pass the hex form of the codes (IdMwPatient.IdEsa); the tables hold the plain one.
            master = new IdMwPatient(master).IdStr;
            slave = new IdMwPatient(slave).IdStr;
            var all = Read("SELECT DISTINCT table_name FROM information_schema.columns WHERE column_name = 'codice' AND table_schema = 'public' " +
                           "AND table_name NOT IN ('pazienti', 'nos_002', 'delstory', 'gettoni')", r => r.GetString(0));
            var merge = tables == null || tables.Count == 0 ? all : all.Intersect(tables).ToList();
            return InTransaction((cnn, tx) =>
            {
                foreach (var t in merge)
                    using (var cmd = new NpgsqlCommand("UPDATE " + t + " SET codice = @m WHERE codice = @s", cnn, tx))
                    {
                        cmd.Parameters.Add(P("m", master));
                        cmd.Parameters.Add(P("s", slave));
                        cmd.ExecuteNonQuery();
                    }
                string userid = null;
                foreach (var t in new[] { "nos_002", "pazienti" })
                    using (var cmd = new NpgsqlCommand("DELETE FROM " + t + " WHERE codice = @s" + (t == "pazienti" ? " RETURNING userid" : ""), cnn, tx))
                    {
                        cmd.Parameters.Add(P("s", slave));
                        userid = cmd.ExecuteScalar() as string ?? userid;
                    }
                if (recordDelStory)
                    Upsert(cnn, tx, new delstory { ds_id = Guid.NewGuid().ToString(), tabella = "accorpa_pazienti", codice = slave, accorpato_su = master, userid = userid, data_upd = now, time_last = now });
                return true;
            }, false);
        }

        public List<Figura> GetFigureFromMedico(IdMwUser medico)
        {
            return GetFigureFromMedico(medico.IdStr);
        }

        public string GetSchemaVersion()
        {
            return getVersion("schema");
        }

        public string GetRecuperaNomeRegione()
        {
            return Scalar("SELECT chiave1 FROM elenco_tabelle WHERE tabella = @t", P("t", "opzioni\\nome_regione")) as string;
        }
        #endregion

        #region versions and locks (elenco_tabelle)
        public string getVersion(string name)
        {
            return Scalar("SELECT chiave1 FROM elenco_tabelle WHERE tabella = @t", P("t", VersionKey + name)) as string ?? string.Empty;
        }

        public void InsertOrUpdateVersion(string name, string version)
        {
            if (Execute("UPDATE elenco_tabelle SET chiave1 = @v WHERE tabella = @t", P("t", VersionKey + name), P("v", version)) == 0)
                Execute("INSERT INTO elenco_tabelle (tabella, chiave1) VALUES (@t, @v)", P("t", VersionKey + name), P("v", version));
        }

        public string getVersionProntuario() => getVersion("prontuario");
        public void SetVersioneProntuario(string version) => InsertOrUpdateVersion("prontuario", version);
        public string getVersionCatalogo() => getVersion("catalogo");
        public string getVersionCatalogoSetup() => getVersion("catalogo_setup");

        /// <summary>The newest data_upd (else time_last) of the table, or 1900-01-01.</summary>
        public DateTime GetMaxUpdDateTimeFromTable(string prefix, string table)
        {
            string column = HasColumn(table, "data_upd") ? "data_upd" : HasColumn(table, "time_last") ? "time_last" : null;
            var v = column == null || !TableExists(table) ? null : Scalar("SELECT max(" + column + ") FROM " + table);
            return v is DateTime d ? d : new DateTime(1900, 1, 1);
        }

        /// <summary>True while the key's lock (LockKeyProgress) has not expired.</summary>
        public bool InProgress(string key)
        {
            var v = Scalar("SELECT chiave1 FROM elenco_tabelle WHERE tabella = @t", P("t", ProgressKey + key)) as string;
            return DateTime.TryParse(v, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var until) && until > DateTime.Now;
        }

        public void LockKeyProgress(string key, double minutesToAdd)
        {
            var until = DateTime.Now.AddMinutes(minutesToAdd).ToString("o");
            if (Execute("UPDATE elenco_tabelle SET chiave1 = @v WHERE tabella = @t", P("t", ProgressKey + key), P("v", until)) == 0)
                Execute("INSERT INTO elenco_tabelle (tabella, chiave1) VALUES (@t, @v)", P("t", ProgressKey + key), P("v", until));
        }
        #endregion
    }
}

namespace MilleBridge
{
    public partial class MilleDbStorage
    {
        /// <summary>Moves the patient to a new code (the highest numeric code plus one, as long as the old one) in every table keyed by codice.</summary>
        public string ChangePatientCode(string codice)
        {
            if (LoadPatientInfoFromCodice(codice) == null)
                return string.Empty;
            var tables = Read("SELECT DISTINCT table_name FROM information_schema.columns WHERE column_name = 'codice' AND table_schema = 'public' AND table_name NOT IN ('gettoni')", r => r.GetString(0));
            return InTransaction((cnn, tx) =>
            {
                long max = 0;
                using (var cmd = new NpgsqlCommand("SELECT codice FROM pazienti", cnn, tx))
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        if (long.TryParse(r.GetString(0), out var n) && n > max)
                            max = n;
                string newCode = (max + 1).ToString().PadLeft(codice.Length, '0');
                foreach (var t in tables)
                    using (var cmd = new NpgsqlCommand("UPDATE " + t + " SET codice = @n WHERE codice = @c", cnn, tx))
                    {
                        cmd.Parameters.Add(P("n", newCode));
                        cmd.Parameters.Add(P("c", codice));
                        cmd.ExecuteNonQuery();
                    }
                return newCode;
            }, string.Empty);
        }
    }
}
