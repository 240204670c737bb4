// Written for this build: reads a PostgreSQL binary COPY result (as emit_table and
// get_download_patients_list send it) into a JSON array of objects, one per row, with the
// given column names; TEXT columns become strings, NULL becomes null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace NewRRS
{
    public static class PostgresTools
    {
        private static readonly byte[] Signature = { (byte)'P', (byte)'G', (byte)'C', (byte)'O', (byte)'P', (byte)'Y', 0x0A, 0xFF, 0x0D, 0x0A, 0x00 };

        public static string UnpackCopyToJson(byte[] buffer, List<string> cols, Dictionary<string, string> types)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var r = new BinaryReader(new MemoryStream(buffer)))
            {
                byte[] sig = r.ReadBytes(Signature.Length);
                for (int i = 0; i < Signature.Length; i++)
                    if (sig.Length != Signature.Length || sig[i] != Signature[i])
                        throw new InvalidDataException("Not a PostgreSQL binary COPY stream");
                r.ReadInt32();                                       // flags
                r.ReadBytes(ReadInt32(r));                           // header extension
                while (true)
                {
                    short fields = IPAddress.NetworkToHostOrder(r.ReadInt16());
                    if (fields == -1) break;                          // trailer
                    var row = new Dictionary<string, object>();
                    for (int f = 0; f < fields; f++)
                    {
                        int len = ReadInt32(r);
                        string name = f < cols.Count ? cols[f] : "col" + f;
                        if (len < 0) { row[name] = null; continue; }
                        byte[] value = r.ReadBytes(len);
                        string type = types.TryGetValue(name, out string t) ? t : "TEXT";
                        row[name] = type == "TEXT" ? (object)Encoding.UTF8.GetString(value) : Convert.ToBase64String(value);
                    }
                    rows.Add(row);
                }
            }
            return JsonConvert.SerializeObject(rows);
        }

        private static int ReadInt32(BinaryReader r)
        {
            return IPAddress.NetworkToHostOrder(r.ReadInt32());
        }
    }
}
