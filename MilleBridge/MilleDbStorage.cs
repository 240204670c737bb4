using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Beans;
using Elvetia.SqlFilter.Criterion;
using MilleBridge.DBModel;
using Npgsql;
using Utility;

namespace MilleBridge
{
    /// <summary>
    /// Access to the host program's PostgreSQL database: plain SQL, user options, users, patients,
    /// transcodes, and storing DBModel rows (insert or update, all in one transaction).
    /// </summary>
    public partial class MilleDbStorage : BaseDao, IDisposable
    {
        public const string gettoni_origin_client = "C";
        public const string gettoni_origin_cloud = "R";
        private const string RrsOption = "PSSP_RRS_9";
        private const string RrsOption2 = "PSSP_RRS_9_2";
        private const string RrsSyncKey = "opzioni\\rrs_sync_status";

        internal const string PazientiNos02Select =
            "SELECT p.codice, p.cognome, p.nome, p.codice_fiscale, p.sesso, p.nascita, p.comune_di_nascita, p.provincia_nascita, " +
            "p.pa_convenzione, p.decesso, n.cod_fam, n.app_usl, n.pa_medi, n.pa_dscelta, n.pa_drevoca, n.pa_usl, n.pa_uslcode, n.pa_ind, " +
            "n.pa_cap, n.pa_cit, n.pa_pro, n.pa_tel, n.tel_cell, n.email, n.domi_civico, n.comu_resid, n.resid_indi, n.resid_civico, " +
            "n.resid_cap, n.resid_codice, n.resid_pro FROM pazienti p JOIN nos_002 n ON p.codice = n.codice";

        /// <summary>Key columns of the tables whose rows have no rowid.</summary>
        private static readonly Dictionary<string, string[]> Keys = new Dictionary<string, string[]>
        {
            { "users", new[] { "userid" } },
            { "pazienti", new[] { "codice" } },
            { "nos_002", new[] { "codice" } },
            { "user_opzioni", new[] { "userid", "opzione" } },
            { "figure", new[] { "ut_code", "fi_medi" } },
            { "transcod", new[] { "tipo_cod", "codice_mw" } },
            { "ut_story", new[] { "userid" } },
            { "app_queue", new[] { "id" } },
            { "delstory", new[] { "ds_id" } },
            { "autorizzazioni", new[] { "codice", "tipo" } },
            { "famiglie", new[] { "cod_fam" } },
            { "gettoni", new[] { "gettone_id", "origine", "tipo" } },
            { "paz_opzioni", new[] { "codice", "opzione" } },
        };

        public MilleDbStorage(DBConnectionParams connectionParams) : base(connectionParams ?? throw new ArgumentNullException(nameof(connectionParams)))
        {
        }

        /// <summary>Message of the last failed statement, or null.</summary>
        public string LastError { get; private set; }

        /// <summary>PostgreSQL error code (SQLSTATE as a number, e.g. 23503) of the last failed statement, or 0.</summary>
        public int LastErrorCode { get; private set; }

        /// <summary>An open connection to the database; the caller disposes it.</summary>
        public DbConnection GetDbConnection()
        {
            return CreateConnection();
        }

        /// <summary>Runs a statement; returns the rows affected. A failing statement throws (LastError set), as its callers expect.</summary>
        public int SqlExecute(string sql)
        {
            return Run(cmd => cmd.ExecuteNonQuery(), sql, -1, true);
        }

        /// <summary>First column of the first row, or null when there is no row or the value is NULL.</summary>
        public object ScalarExecute(string sql)
        {
            var value = Run(cmd => cmd.ExecuteScalar(), sql, null);
            return value == DBNull.Value ? null : value;
        }

        /// <summary>Options of the user; <paramref name="whereCondition"/> is an SQL condition added to the user's filter.</summary>
        public List<user_opzioni> GetGenericUserOpzioni(string userid, string whereCondition = null)
        {
            var sql = "SELECT * FROM user_opzioni WHERE userid = @userid";
            if (!string.IsNullOrWhiteSpace(whereCondition))
                sql += " AND (" + whereCondition + ")";
            return Query<user_opzioni>(sql, P("userid", userid));
        }

        public void SetUserOpzioni(string userid, string valore, string opzione)
        {
            SetUserOpzioni_WithRes(userid, valore, opzione);
        }

        /// <summary>Sets each option (key) to its value for the user, all or none; false when it fails.</summary>
        public bool SetUserOpzioni(string userid, List<KeyValuePair<string, string>> opzioni)
        {
            return InTransaction((cnn, tx) =>
            {
                foreach (var kv in opzioni)
                    UpsertOpzione(cnn, tx, userid, kv.Value, kv.Key);
                return true;
            });
        }

        /// <summary>Sets one user option; returns the rows written (1), or -1 when it fails.</summary>
        public int SetUserOpzioni_WithRes(string userid, string valore, string opzione)
        {
            return InTransaction((cnn, tx) => UpsertOpzione(cnn, tx, userid, valore, opzione), -1);
        }

        /// <summary>Region code of the installation (elenco_tabelle, key opzioni\regione).</summary>
        public string GetRecuperaCodiceRegione()
        {
            return Scalar("SELECT chiave1 FROM elenco_tabelle WHERE tabella = @t", P("t", @"opzioni\regione")) as string;
        }

        /// <summary>The user's option only, for callers that check the product flag themselves (HealthBook's panelPendenze: Cloud_Attach_Enabled).</summary>
        public bool IsCloudEnabled(string userid) => IsCloudEnabled(userid, true);

        /// <summary>Cloud use needs both the product licence flag and the user's "cloudenabled" option.</summary>
        public bool IsCloudEnabled(string userid, bool productCloudEnabled)
        {
            if (!productCloudEnabled)
                return false;
            var opt = GetGenericUserOpzioni(userid, "opzione = 'cloudenabled'").FirstOrDefault();
            return opt != null && bool.TryParse(opt.valore, out var on) && on;
        }

        public List<transcod> GetTranscode(string codiceRegione)
        {
            return Query<transcod>("SELECT * FROM transcod WHERE codice_regione = @r", P("r", codiceRegione));
        }

        public users LoadUserInfo(string userid)
        {
            return Query<users>("SELECT * FROM users WHERE userid = @v", P("v", userid)).FirstOrDefault();
        }

        public users LoadUserInfoByCF(string codiceFiscale)
        {
            return Query<users>("SELECT * FROM users WHERE ut_cf = @v", P("v", codiceFiscale)).FirstOrDefault();
        }

        public users GetUserFromNickname(string nickname)
        {
            return Query<users>("SELECT * FROM users WHERE nomepass = @v", P("v", nickname)).FirstOrDefault();
        }

        /// <summary>Patients matching the criterion (columns of pazienti/nos_002), by codice; <paramref name="limit"/> below 1 means all.</summary>
        public List<pazienti_nos02> SearchPatient(ICriterion criterion, int limit)
        {
            var order = "ORDER BY p.codice" + (limit > 0 ? " LIMIT " + limit : "");
            using (var cnn = CreateConnection())
            using (var reader = Provider.GetReader(cnn, "SELECT * FROM (" + PazientiNos02Select + ") p", criterion, order))
                return MilleBridgeUtility.DataReaderMapToList<pazienti_nos02>(reader);
        }

        public List<pazienti_nos02> LoadPatientsInfoFromIdentifiers(List<string> codici)
        {
            return Query<pazienti_nos02>(PazientiNos02Select + " WHERE p.codice = ANY(@codici) ORDER BY p.codice",
                new NpgsqlParameter("codici", (codici ?? new List<string>()).ToArray()));
        }

        /// <summary>Stores one DBModel row, or every row of a list, in one transaction: update by key, insert when absent.</summary>
        public bool SaveBeans(object beans)
        {
            var rows = beans is IEnumerable list && !(beans is string) ? list.Cast<object>().ToList() : new List<object> { beans };
            return InTransaction((cnn, tx) =>
            {
                foreach (var row in rows)
                    Upsert(cnn, tx, row);
                return true;
            }, false);
        }

        /// <summary>Holds the lock of that kind and code for the given minutes (an hour when not given).</summary>
        public void SyncMLInProgressSet(SyncLockType type, string codice, int minutes = 60)
        {
            Execute("INSERT INTO syncml_in_progress (tipo, codice, scadenza) VALUES (@t, @c, now() + make_interval(mins => @m)) " +
                    "ON CONFLICT (tipo, codice) DO UPDATE SET scadenza = EXCLUDED.scadenza", P("t", type.ToString()), P("c", codice), P("m", minutes));
        }

        public void SyncMLInProgressReset(SyncLockType type, string codice)
        {
            Execute("DELETE FROM syncml_in_progress WHERE tipo = @t AND codice = @c", P("t", type.ToString()), P("c", codice));
        }

        /// <summary>True while a lock of that kind and code is held and not expired.</summary>
        public bool SyncMLInProgressCheck(SyncLockType type, string codice)
        {
            return Scalar("SELECT 1 FROM syncml_in_progress WHERE tipo = @t AND codice = @c AND scadenza > now()", P("t", type.ToString()), P("c", codice)) != null;
        }

        /// <summary>The user's RRS credentials "username|password" (option PSSP_RRS_9, continued in PSSP_RRS_9_2), or "".</summary>
        public string GetCredenzialiRRSNet(string userid)
        {
            var opts = GetGenericUserOpzioni(userid, "opzione in ('" + RrsOption + "', '" + RrsOption2 + "')");
            return string.Concat(new[] { RrsOption, RrsOption2 }.Select(o => opts.FirstOrDefault(x => x.opzione == o)?.valore));
        }

        /// <summary>Splits the stored credentials, decrypting the password; false (and nothing set) unless both parts are there.</summary>
        public bool GetCredenzialiRRSNet(string userid, ref string username, ref string password)
        {
            var parts = GetCredenzialiRRSNet(userid).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
                return false;
            username = parts[0];
            password = Deda32W0.rrs_pwd_decrypt(parts[1]);
            return true;
        }

        /// <summary>Stores "username|encrypted password" (as the host and its readers keep it): its first 60 characters in PSSP_RRS_9, the rest in PSSP_RRS_9_2.</summary>
        public bool SetCredenzialiRRSNet(string userid, string username, string password)
        {
            var value = username + "|" + (string.IsNullOrEmpty(password) ? password : Deda32W0.rrs_pwd_crypt(password));
            return SetUserOpzioni(userid, new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(RrsOption, value.Substring(0, Math.Min(60, value.Length))),
                new KeyValuePair<string, string>(RrsOption2, value.Length > 60 ? value.Substring(60) : string.Empty),
            });
        }

        /// <summary>The user's "syncenabled" option; <paramref name="defaultValue"/> when it is missing or not a boolean.</summary>
        public bool IsSyncEnabled(string userid, bool defaultValue)
        {
            var opt = GetGenericUserOpzioni(userid, "opzione = 'syncenabled'").FirstOrDefault();
            return opt != null && bool.TryParse(opt.valore, out var on) ? on : defaultValue;
        }

        public bool IsNewRRSEnabled(string userid)
        {
            var opt = GetGenericUserOpzioni(userid, "opzione = 'NewRRS_cloud_enabled'").FirstOrDefault();
            return opt != null && bool.TryParse(opt.valore, out var on) && on;
        }

        /// <summary>Marks the user as synchronised now (users.time_sincro).</summary>
        public void updateIdSincroToNow(IdMwUser user)
        {
            Execute("UPDATE users SET time_sincro = now() WHERE userid = @u", P("u", user.IdStr));
        }

        public DateTime GetCurrentTimeDataBase()
        {
            return (DateTime)Scalar("SELECT localtimestamp");
        }

        /// <summary>Guest users (sono_ospite S); with a holder, only the guests linked to it in figure.</summary>
        public List<users> LoadUsersOspiti(string titolare = null)
        {
            return Query<users>("SELECT * FROM users u WHERE u.sono_ospite = 'S' AND (@t IS NULL OR u.userid IN (SELECT fi_medi FROM figure WHERE ut_code = @t)) ORDER BY u.userid",
                new NpgsqlParameter("t", NpgsqlTypes.NpgsqlDbType.Text) { Value = (object)titolare ?? DBNull.Value });
        }

        /// <summary>Removes the user with its figure links and options, in one transaction.</summary>
        public bool DeleteUser(string userid)
        {
            return InTransaction((cnn, tx) =>
            {
                var deleted = 0;
                foreach (var sql in new[] { "DELETE FROM figure WHERE ut_code = @u OR fi_medi = @u", "DELETE FROM user_opzioni WHERE userid = @u", "DELETE FROM users WHERE userid = @u" })
                    using (var cmd = new NpgsqlCommand(sql, cnn, tx))
                    {
                        cmd.Parameters.AddWithValue("u", userid);
                        deleted = cmd.ExecuteNonQuery();
                    }
                return deleted > 0;
            }, false);
        }

        /// <summary>The users working for the practitioner (figure rows whose fi_medi it is).</summary>
        public List<Figura> GetFigureFromMedico(string medico)
        {
            return LoadFigure("fi_medi", medico);
        }

        public List<Figura> GetAssociantiFromTitolare(string titolare)
        {
            return LoadFigure("fi_medi", titolare);
        }

        /// <summary>The holders the collaborator works for (figure rows whose ut_code it is).</summary>
        public List<Figura> GetTitolariFromCollaboratore(string collaboratore)
        {
            return LoadFigure("ut_code", collaboratore);
        }

        /// <summary>The patient with that fiscal code, or null.</summary>
        public pazienti_nos02 LoadPatientInfo(string codiceFiscale)
        {
            return Query<pazienti_nos02>(PazientiNos02Select + " WHERE p.codice_fiscale = @cf ORDER BY p.codice", P("cf", codiceFiscale)).FirstOrDefault();
        }

        /// <summary>Records the installation's RRS import status (3 while an import runs, -1 when none) in elenco_tabelle.</summary>
        public void UpdateRrsSyncStatus(int status)
        {
            if (Execute("UPDATE elenco_tabelle SET chiave1 = @s WHERE tabella = @t", P("s", status.ToString()), P("t", RrsSyncKey)) == 0)
                Execute("INSERT INTO elenco_tabelle (tabella, chiave1) VALUES (@t, @s)", P("s", status.ToString()), P("t", RrsSyncKey));
        }

        public bool IsRrsSyncInProgress()
        {
            return Scalar("SELECT chiave1 FROM elenco_tabelle WHERE tabella = @t", P("t", RrsSyncKey)) as string == "3";
        }

        public pazienti LoadPatientInfoFromCodice(string codice)
        {
            return Query<pazienti>("SELECT * FROM pazienti WHERE codice = @c", P("c", codice)).FirstOrDefault();
        }

        /// <summary>Codes of the practitioner's patients (nos_002.pa_medi); every patient's when null.</summary>
        public List<string> GetPatientCodeListFromUser(string userid = null)
        {
            return Read("SELECT codice FROM nos_002 WHERE @u IS NULL OR pa_medi = @u ORDER BY codice", r => (string)r[0],
                new NpgsqlParameter("u", NpgsqlTypes.NpgsqlDbType.Text) { Value = (object)userid ?? DBNull.Value });
        }

        public List<pazienti_nos02> LoadPatientsFromPaMedi(List<string> medici)
        {
            return Query<pazienti_nos02>(PazientiNos02Select + " WHERE n.pa_medi = ANY(@m) ORDER BY p.codice", new NpgsqlParameter("m", (medici ?? new List<string>()).ToArray()));
        }

        /// <summary>A patient option (paz_opzioni) set by the user; returns false when it fails.</summary>
        public bool POPT_Set(string userid, string codice, string opzione, string valore)
        {
            return InTransaction((cnn, tx) => Upsert(cnn, tx, new paz_opzioni { codice = codice, opzione = opzione, valore = valore, userid = userid, data_upd = DateTime.Now }) > 0, false);
        }

        /// <summary>The patient option's value, or null.</summary>
        public string POPT_Get(string codice, string opzione)
        {
            return Scalar("SELECT valore FROM paz_opzioni WHERE codice = @c AND opzione = @o", P("c", codice), P("o", opzione)) as string;
        }

        public void Dispose()
        {
        }

        private List<Figura> LoadFigure(string column, string value)
        {
            return Query<figure>("SELECT * FROM figure WHERE " + column + " = @v ORDER BY ut_code, fi_medi", P("v", value)).Select(f => new Figura
            {
                CodiceUtente = new IdMwUser(f.ut_code),
                CodiceMedico = new IdMwUser(f.fi_medi),
                TipoUtente = Utils.StringToTipoUtente(f.fi_funz),
                DataUpd = f.data_upd,
                TimeLast = f.time_last,
            }).ToList();
        }

        private int UpsertOpzione(NpgsqlConnection cnn, NpgsqlTransaction tx, string userid, string valore, string opzione)
        {
            return Upsert(cnn, tx, new user_opzioni { userid = userid, opzione = opzione, valore = valore, data_upd = DateTime.Now, time_last = DateTime.Now });
        }

        private static int Upsert(NpgsqlConnection cnn, NpgsqlTransaction tx, object row)
        {
            var table = row.GetType().Name;
            var keys = Keys.TryGetValue(table, out var k) ? k : new[] { "rowid" };
            using (var cmd = new NpgsqlCommand { Connection = cnn, Transaction = tx })
            {
                // Only the table's columns: a bean may carry other properties (cart_immagini.userIdMw)
                cmd.CommandText = "SELECT attname FROM pg_attribute WHERE attrelid = @table::regclass AND attnum > 0 AND NOT attisdropped";
                cmd.Parameters.AddWithValue("table", table);
                var columns = new HashSet<string>();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) columns.Add(reader.GetString(0));
                cmd.Parameters.Clear();
                var props = row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && columns.Contains(p.Name.ToLowerInvariant())).ToList();
                var values = props.Where(p => !keys.Contains(p.Name)).ToList();
                foreach (var p in props)
                    cmd.Parameters.Add(new NpgsqlParameter(p.Name, p.GetValue(row) ?? DBNull.Value));
                var where = string.Join(" AND ", keys.Select(c => c + " = @" + c));
                cmd.CommandText = "UPDATE " + table + " SET " + string.Join(", ", values.Select(p => p.Name + " = @" + p.Name)) + " WHERE " + where;
                if (values.Count > 0 && cmd.ExecuteNonQuery() > 0)
                    return 1;
                cmd.CommandText = "INSERT INTO " + table + " (" + string.Join(", ", props.Select(p => p.Name)) + ") VALUES ("
                                  + string.Join(", ", props.Select(p => "@" + p.Name)) + ")";
                return cmd.ExecuteNonQuery();
            }
        }

        internal List<T> Query<T>(string sql, params NpgsqlParameter[] parameters)
        {
            using (var cnn = (NpgsqlConnection)GetDbConnection())
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cmd.Parameters.AddRange(parameters);
                using (var reader = cmd.ExecuteReader())
                    return MilleBridgeUtility.DataReaderMapToList<T>(reader);
            }
        }

        internal List<T> Read<T>(string sql, Func<IDataRecord, T> map, params NpgsqlParameter[] parameters)
        {
            using (var cnn = (NpgsqlConnection)GetDbConnection())
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cmd.Parameters.AddRange(parameters);
                var list = new List<T>();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        list.Add(map(reader));
                return list;
            }
        }

        internal int Execute(string sql, params NpgsqlParameter[] parameters)
        {
            using (var cnn = (NpgsqlConnection)GetDbConnection())
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cmd.Parameters.AddRange(parameters);
                return cmd.ExecuteNonQuery();
            }
        }

        internal object Scalar(string sql, params NpgsqlParameter[] parameters)
        {
            using (var cnn = (NpgsqlConnection)GetDbConnection())
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cmd.Parameters.AddRange(parameters);
                var value = cmd.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        internal static NpgsqlParameter P(string name, object value)
        {
            return new NpgsqlParameter(name, value ?? DBNull.Value);
        }

        private T Run<T>(Func<NpgsqlCommand, T> action, string sql, T onError, bool rethrow = false)
        {
            try
            {
                using (var cnn = (NpgsqlConnection)GetDbConnection())
                using (var cmd = new NpgsqlCommand(sql, cnn))
                {
                    LastError = null;
                    LastErrorCode = 0;
                    return action(cmd);
                }
            }
            catch (DbException e)
            {
                SetError(e);
                if (rethrow) throw;
                return onError;
            }
        }

        private T InTransaction<T>(Func<NpgsqlConnection, NpgsqlTransaction, T> work, T onError = default(T))
        {
            try
            {
                using (var cnn = (NpgsqlConnection)GetDbConnection())
                using (var tx = cnn.BeginTransaction())
                {
                    var result = work(cnn, tx);
                    tx.Commit();
                    LastError = null;
                    LastErrorCode = 0;
                    return result;
                }
            }
            catch (DbException e)
            {
                SetError(e);
                return onError;
            }
        }

        private void SetError(DbException e)
        {
            LastError = e.Message;
            LastErrorCode = e is PostgresException pe && int.TryParse(pe.SqlState, out var code) ? code : e.ErrorCode;
        }
    }
}
