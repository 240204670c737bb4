using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MilleBridge.DBModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MilleBridge
{
    /// <summary>Control centre (163 ControlManager): patient streams back to rows, renumbered patients, last patient token of a doctor.</summary>
    public partial class MilleDbStorage
    {
        /// <summary>The rows of a stream (PatientLoad: table name -> rows as JSON), one list per table with a DBModel class.</summary>
        public static List<object> StreamToBeans(string stream)
        {
            var beans = new List<object>();
            foreach (var table in JObject.Parse(stream).Properties())
            {
                Type type = typeof(gettoni).Assembly.GetType("MilleBridge.DBModel." + table.Name);
                if (type != null)
                    beans.Add(JsonConvert.DeserializeObject((string)table.Value, typeof(List<>).MakeGenericType(type)));
            }
            return beans;
        }

        /// <summary>Stores the rows as SaveMillewinBeans does, all under the new patient code.</summary>
        public int SaveMillewinBeansAndReplaceCodPaz(List<object> beans, DateTime timeStart, DateTime timeRilascio, bool updateTimeLast, bool forceInsert, string newCode)
        {
            foreach (var row in beans.SelectMany(b => b is IEnumerable list ? list.Cast<object>() : new[] { b }))
                row.GetType().GetProperty("codice")?.SetValue(row, newCode);
            return SaveMillewinBeans(beans, timeStart, timeRilascio, updateTimeLast, forceInsert, false);
        }

        /// <summary>The latest release time of the tokens of that origin of the doctor's patients, or null.</summary>
        public DateTime? GetMaxGettonePazientiPerMedico(string userid, string set_type)
        {
            object max = Scalar("SELECT max(g.time_rilascio) FROM gettoni g JOIN nos_002 n ON n.codice = g.gettone_id WHERE n.pa_medi = @u AND g.origine = @o",
                P("u", userid), P("o", set_type));
            return max is DateTime time ? time : (DateTime?)null;
        }
    }
}
