using System;
using System.Data;
using System.IO;
using System.Text;

namespace Utility
{
    /// <summary>Reads a dBase (III/IV) table, such as the host program's transcoding files, into a DataTable of text columns.</summary>
    public static class ParseDBF
    {
        /// <summary>Rows marked deleted are skipped unless includeDeleted; values are trimmed.</summary>
        public static DataTable ReadDBF(string fileName, bool includeDeleted = false)
        {
            var table = new DataTable(Path.GetFileNameWithoutExtension(fileName));
            var enc = Encoding.GetEncoding(1252);
            using (var r = new BinaryReader(File.OpenRead(fileName)))
            {
                byte[] head = r.ReadBytes(32);
                int records = BitConverter.ToInt32(head, 4);
                int headerLength = BitConverter.ToInt16(head, 8);
                var lengths = new System.Collections.Generic.List<int>();
                while (r.BaseStream.Position < headerLength - 1)
                {
                    byte[] field = r.ReadBytes(32);
                    if (field[0] == 0x0D) break;
                    string name = enc.GetString(field, 0, 11).TrimEnd('\0', ' ');
                    table.Columns.Add(table.Columns.Contains(name) ? name + "_" + table.Columns.Count : name, typeof(string));
                    lengths.Add(field[16]);
                }
                r.BaseStream.Position = headerLength;
                for (int i = 0; i < records; i++)
                {
                    byte flag = r.ReadByte();
                    var values = new object[lengths.Count];
                    for (int c = 0; c < lengths.Count; c++) values[c] = enc.GetString(r.ReadBytes(lengths[c])).Trim();
                    if (flag != '*' || includeDeleted) table.Rows.Add(values);
                }
            }
            return table;
        }
    }
}
