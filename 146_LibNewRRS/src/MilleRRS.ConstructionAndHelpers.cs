// Written for this build: the part of MilleRRS that the repository lacks: construction on an open
// PostgreSQL connection, the logger, the identity, the command/log helpers the other MilleRRS
// files call, and the four RRS operations found nowhere else (the rest of the class stands in
// MilleRRS.*.cs and, under the name ZenvevanRRS, in ZenvevanRRS.cs and ZenvevanRRS.EmitPatients.cs).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CSharpVitamins;
using Microsoft.Extensions.Logging;
using NewRRS;
using Npgsql;

public partial class MilleRRS
{
    private ILogger _logger;
    private readonly bool _remote;

    /// <summary>remote: the connection is the cloud side's database (as SyncRRS_New passes it).</summary>
    public MilleRRS(NpgsqlConnection connection, bool remote = false, ILogger logger = null, RRS.type type = RRS.type.LOCAL)
    {
        this.connection = connection;
        _remote = remote;
        _logger = logger;
        db_type = remote ? RRS.type.REMOTE : type;
    }

    /// <summary>Whether the database this instance works on is open (callers stop when it is not).</summary>
    public bool isEnabled()
    {
        return connection != null && connection.State == System.Data.ConnectionState.Open;
    }

    public override void Close()
    {
        connection?.Close();
    }

    public override void set_logger(ILogger l) { _logger = l; }
    public override ILogger get_logger() { return _logger; }
    public override string whoami() { return "MilleRRS"; }

    /// <summary>The caller of the current request, as the serving end knows it (see write_on_log).</summary>
    public string UserId { get; set; } = "";
    public string IP { get; set; } = "";
    private int countDebugCheckTable = 0;

    /// <summary>
    /// The serving end's settings for a client: the version (Major/Minor must match the
    /// client's) and every NewRRS_Settings field under its own name, which the client copies
    /// into its NewRRS.Settings.global.
    /// </summary>
    public override Task<Box> get_synchro_settings(Box b)
    {
        Box return_value = new Box();
        Version v = Assembly.GetExecutingAssembly().GetName().Version;
        return_value.Parameters["Major"] = v.Major.ToString();
        return_value.Parameters["Minor"] = v.Minor.ToString();
        foreach (FieldInfo field in typeof(NewRRS_Settings).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object value = field.GetValue(Settings.global);
            if (value == null || !(field.FieldType.IsPrimitive || field.FieldType == typeof(string)))
                continue;
            return_value.Parameters[field.Name] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        LogInformation($"get_synchro_settings for {UserId} from {IP}");
        return Task.FromResult(return_value);
    }

    /// <summary>Sets the NewRRS_Settings fields named in Parameters; unknown names are ignored.</summary>
    public override Task<Box> set_NewRRS_settings(Box b)
    {
        Box return_value = new Box();
        foreach (var p in b.Parameters)
        {
            FieldInfo field = typeof(NewRRS_Settings).GetField(p.Key, BindingFlags.Public | BindingFlags.Instance);
            if (field == null || !(field.FieldType.IsPrimitive || field.FieldType == typeof(string)))
                continue;
            field.SetValue(Settings.global, Convert.ChangeType(p.Value, field.FieldType, CultureInfo.InvariantCulture));
            return_value.Parameters[p.Key] = p.Value;
        }
        return Task.FromResult(return_value);
    }

    /// <summary>Patients, patient tokens and sync time of one doctor ("userid").</summary>
    public override async Task<Box> get_statistics(Box b)
    {
        Box return_value = new Box();
        using (NpgsqlCommand command = GetNpgsqlCommand(
            "SELECT (SELECT count(*) FROM nos_002 WHERE pa_medi = @userid), " +
            "(SELECT count(*) FROM gettoni g JOIN nos_002 n ON n.codice = g.info_id WHERE n.pa_medi = @userid), " +
            "(SELECT COALESCE(to_char(time_sincro, 'YYYY-MM-DD HH24:MI:SS.MS'), '') FROM users WHERE userid = @userid)"))
        {
            command.Parameters.AddWithValue("@userid", b.Parameters["userid"]);
            using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
            {
                await reader.ReadAsync();
                return_value.Parameters["patients"] = reader.GetInt64(0).ToString();
                return_value.Parameters["patient_tokens"] = reader.GetInt64(1).ToString();
                return_value.Parameters["time_sincro"] = reader.IsDBNull(2) ? "" : reader.GetString(2);
            }
        }
        return return_value;
    }

    /// <summary>
    /// Stores a batch made by emit_patients: each table in the sync list that the box carries is
    /// merged by received_table, in the list's order (delstory before the patient tables). Unless
    /// "NoToken" is set, each received patient gets a tipo "2" token of origin "R"; the reply
    /// carries the same patient -> token map, which the sender stores as its own tipo "2" tokens.
    /// </summary>
    public override async Task<Box> received_patients(Box b)
    {
        Box return_value = new Box();
        DateTime start = DateTime.Now;
        MillewinDB DB = MillewinDB.GetIstance();
        foreach (string table in DB.get_List_Sincro_Tables())
        {
            if (!b.Data.ContainsKey(table) || DB.check_empty_table_copy_to_binary_result(b.Data[table].Length))
                continue;
            Box t = new Box();
            t.Parameters["table"] = table;
            if (b.Parameters.ContainsKey("userid"))
                t.Parameters["pa_medi"] = b.Parameters["userid"];
            t.Data[table] = b.Data[table];
            await received_table(t);
        }

        foreach (string code in b.Codes.Keys)
            return_value.Codes[code] = ((ShortGuid)Guid.NewGuid()).ToString();
        if (!b.Parameters.ContainsKey("NoToken") && return_value.Codes.Count > 0)
        {
            Box tokens = new Box();
            tokens.Parameters["tipo"] = MillewinDB.token.PATIENT;
            tokens.Parameters["origine"] = "R";
            tokens.Parameters["time_rilascio"] = (await now_ts(new Box())).Parameters["now_ts"];
            tokens.Codes.Add(return_value.Codes);
            await insert_tokens(tokens);
        }
        return_value.Parameters["CountDupPatOnMem"] = "0";
        return_value.Parameters["CountDupPatBetweenDB"] = "0";
        LogWarning("received_patients", start, b, return_value);
        return return_value;
    }

    private NpgsqlCommand GetNpgsqlCommand(string sql = "", NpgsqlTransaction transaction = null)
    {
        return new NpgsqlCommand(sql, connection, transaction);
    }

    private static void ResetCommand(NpgsqlCommand command)
    {
        if (command == null) return;
        command.Parameters.Clear();
        command.CommandText = string.Empty;
    }

    private void LogDebug(string msg) { _logger?.LogDebug(msg); }
    private void LogInformation(string msg) { _logger?.LogInformation(msg); }
    private void LogWarning(string msg) { _logger?.LogWarning(msg); }
    private void LogError(string msg) { _logger?.LogError(msg); }

    /// <summary>Logs how long an RRS operation took, with the sizes of the box in and out.</summary>
    private void LogWarning(string method, DateTime start, NewRRS.Box b, NewRRS.Box ret)
    {
        _logger?.LogWarning($"{method}: {(DateTime.Now - start).TotalMilliseconds:0} ms, in {b?.Codes.Count ?? 0} codes, out {ret?.Codes.Count ?? 0} codes");
    }

    private void LogMultiLineError(string methodName, string message, string sql = "", string stackTrace = "")
    {
        _logger?.LogError(methodName + Environment.NewLine + message + Environment.NewLine + sql + Environment.NewLine + stackTrace);
    }
}
