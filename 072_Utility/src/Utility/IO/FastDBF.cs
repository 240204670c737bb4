using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Utility.IO.FastDBF
{
    /// <summary>A field of a dBase III table.</summary>
    public class DbfColumn
    {
        public enum DbfColumnType { Character, Number, Boolean, Date }

        public string Name { get; }
        public DbfColumnType ColumnType { get; }
        public int Length { get; }
        public int DecimalCount { get; }

        public DbfColumn(string name, DbfColumnType type, int length, int decimals)
        {
            Name = name; ColumnType = type; Length = length; DecimalCount = decimals;
        }

        internal char TypeChar => ColumnType == DbfColumnType.Number ? 'N' : ColumnType == DbfColumnType.Boolean ? 'L' : ColumnType == DbfColumnType.Date ? 'D' : 'C';
    }

    public class DbfHeader
    {
        internal readonly List<DbfColumn> Columns = new List<DbfColumn>();

        public void AddColumn(DbfColumn column) => Columns.Add(column);

        internal int RecordLength { get { int n = 1; foreach (var c in Columns) n += c.Length; return n; } }
    }

    /// <summary>One row: values set by field index, cut or padded to the field length on write.</summary>
    public class DbfRecord
    {
        private readonly DbfHeader _header;
        private readonly string[] _values;

        /// <summary>When false, a number with more decimals than its field throws instead of being cut.</summary>
        public bool AllowDecimalTruncate { get; set; }

        public DbfRecord(DbfHeader header)
        {
            _header = header;
            _values = new string[header.Columns.Count];
        }

        public string this[int index]
        {
            get => _values[index];
            set => _values[index] = value;
        }

        internal byte[] ToBytes(Encoding enc)
        {
            var sb = new StringBuilder(" ");
            for (int i = 0; i < _values.Length; i++)
            {
                var c = _header.Columns[i];
                string v = _values[i] ?? string.Empty;
                if (c.ColumnType == DbfColumn.DbfColumnType.Number && v.Contains(".") && v.Length - v.IndexOf('.') - 1 > c.DecimalCount)
                {
                    if (!AllowDecimalTruncate) throw new InvalidOperationException("Troppi decimali per il campo " + c.Name);
                    v = v.Substring(0, v.IndexOf('.') + (c.DecimalCount > 0 ? c.DecimalCount + 1 : 0));
                }
                if (v.Length > c.Length) v = v.Substring(0, c.Length);
                sb.Append(c.ColumnType == DbfColumn.DbfColumnType.Number ? v.PadLeft(c.Length) : v.PadRight(c.Length));
            }
            return enc.GetBytes(sb.ToString());
        }
    }

    /// <summary>Writes a dBase III (.DBF) table: open, add the columns, write the records, close.</summary>
    public class DbfFile
    {
        private readonly Encoding _encoding;
        private Stream _stream;
        private int _records;
        private bool _headerWritten;

        public DbfHeader Header { get; } = new DbfHeader();

        public DbfFile(Encoding encoding)
        {
            _encoding = encoding;
        }

        public void Open(string path, FileMode mode) => _stream = new FileStream(path, mode, FileAccess.ReadWrite);

        /// <summary>Appends the record (the header goes out before the first one).</summary>
        public void Write(DbfRecord record, bool clearRecordAfterWrite)
        {
            if (!_headerWritten) WriteHeader();
            var bytes = record.ToBytes(_encoding);
            _stream.Write(bytes, 0, bytes.Length);
            _records++;
            if (clearRecordAfterWrite) for (int i = 0; i < Header.Columns.Count; i++) record[i] = null;
        }

        private void WriteHeader()
        {
            _stream.Position = 0;
            var w = new BinaryWriter(_stream, _encoding, true);
            var now = DateTime.Now;
            w.Write((byte)0x03); w.Write((byte)(now.Year - 1900)); w.Write((byte)now.Month); w.Write((byte)now.Day);
            w.Write(_records);
            w.Write((short)(32 + 32 * Header.Columns.Count + 1));
            w.Write((short)Header.RecordLength);
            w.Write(new byte[20]);
            foreach (var c in Header.Columns)
            {
                var name = new byte[11];
                Encoding.ASCII.GetBytes(c.Name, 0, Math.Min(10, c.Name.Length), name, 0);
                w.Write(name); w.Write((byte)c.TypeChar); w.Write(new byte[4]);
                w.Write((byte)c.Length); w.Write((byte)c.DecimalCount); w.Write(new byte[14]);
            }
            w.Write((byte)0x0D);
            w.Flush();
            _headerWritten = true;
        }

        /// <summary>Writes the record count and the end-of-file mark and closes the file.</summary>
        public void Close()
        {
            if (_stream == null) return;
            if (!_headerWritten) WriteHeader();
            _stream.WriteByte(0x1A);
            _stream.Position = 4;
            _stream.Write(BitConverter.GetBytes(_records), 0, 4);
            _stream.Dispose();
            _stream = null;
        }
    }
}
