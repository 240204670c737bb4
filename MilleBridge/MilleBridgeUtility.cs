using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace MilleBridge
{
    /// <summary>Row identifiers, SQL quoting and row-to-object mapping shared by the storage and the adapters.</summary>
    public static class MilleBridgeUtility
    {
        private const string UidChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>A random identifier of <paramref name="length"/> characters (digits and capital letters), as used for rowid values.</summary>
        public static string getUid(int length)
        {
            var bytes = new byte[length];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            var sb = new StringBuilder(length);
            foreach (var b in bytes)
                sb.Append(UidChars[b % UidChars.Length]);
            return sb.ToString();
        }

        public static string getUid6()
        {
            return getUid(6);
        }

        public static string getGUid()
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        /// <summary>The value as an SQL string literal (quotes doubled); null gives NULL.</summary>
        public static string Quote(string value)
        {
            return value == null ? "NULL" : "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>Reads every row into a new T, setting each public property whose name matches a column (case-insensitive).</summary>
        public static List<T> DataReaderMapToList<T>(IDataReader reader)
        {
            var list = new List<T>();
            var props = new Dictionary<int, PropertyInfo>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var p = typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p != null && p.CanWrite)
                    props[i] = p;
            }
            while (reader.Read())
            {
                var item = Activator.CreateInstance<T>();
                foreach (var kv in props)
                    kv.Value.SetValue(item, ConvertValue(reader.GetValue(kv.Key), kv.Value.PropertyType));
                list.Add(item);
            }
            return list;
        }

        internal static object ConvertValue(object value, Type target)
        {
            if (value == null || value == DBNull.Value)
                return target.IsValueType && Nullable.GetUnderlyingType(target) == null ? Activator.CreateInstance(target) : null;
            var t = Nullable.GetUnderlyingType(target) ?? target;
            if (t.IsInstanceOfType(value))
                return value;
            if (t == typeof(bool) && value is string s)
                return s == "S" || s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t == typeof(string) && value is DateTime d)
                return d.ToString("yyyy-MM-dd HH:mm:ss");
            return Convert.ChangeType(value, t);
        }
    }
}
