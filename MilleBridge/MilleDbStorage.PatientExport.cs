using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MilleBridge
{
    public partial class MilleDbStorage
    {
        /// <summary>
        /// The patient stream the patient export (073) packs: PatientLoad's tables, where dataOpen also
        /// keeps only rows whose data_open is at most one day before the release time (the sync's
        /// data_open filter, which it passes as false), and without privacy the consents
        /// (autorizzazioni, which the import drops when its PRIVACY option is off) are left out.
        /// </summary>
        public string PatientLoad(string patientId, DateTime timeRilascio, bool dataOpen, bool privacy)
        {
            string stream = PatientLoad(patientId, timeRilascio);
            if (string.IsNullOrEmpty(stream))
                return stream;
            var tables = JObject.Parse(stream);
            if (!privacy)
                tables.Remove("autorizzazioni");
            if (dataOpen)
                foreach (var t in tables.Properties().ToList())
                    t.Value = new JArray(JArray.Parse((string)t.Value).Where(r => r["data_open"] == null || r["data_open"].Type == JTokenType.Null
                        || (DateTime)r["data_open"] >= timeRilascio.AddDays(-1))).ToString(Formatting.None);
            return tables.ToString(Formatting.None);
        }
    }
}
