using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Utility
{
    /// <summary>
    /// Reads the ODBC data sources from the registry (ODBC.INI: user sources first, then machine
    /// ones), as the psqlODBC driver stores them.
    /// </summary>
    public class ODBCMngr
    {
        public class ODBCDSN
        {
            private readonly string _name, _driver;
            private readonly Dictionary<string, string> _values;

            public ODBCDSN(string name, string driver, Dictionary<string, string> values)
            {
                _name = name; _driver = driver ?? string.Empty;
                _values = values.GroupBy(v => v.Key, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.First().Value, StringComparer.OrdinalIgnoreCase);
            }

            private string Value(params string[] names) =>
                names.Select(n => _values.TryGetValue(n, out var v) ? v : null).FirstOrDefault(v => v != null) ?? string.Empty;

            public string GetDSNName() => _name;
            public string GetDSNDriverName() => _driver;
            public string GetDSNServerName() => Value("Servername", "Server");
            public string GetDSNDatabaseName() => Value("Database");
            public string GetDSNUserName() => Value("Username", "UID");
            public string GetDSNUserPass() => Value("Password", "PWD");
            public string GetDSNPort() => Value("Port");
        }

        public static class ODBCManager
        {
            private const string OdbcIni = @"SOFTWARE\ODBC\ODBC.INI\";
            /// <summary>Mono's registry is not safe across threads (a key read while another thread closes it comes back
            /// empty or "marked for deletion"): a DSN's read (<see cref="GetDSN"/>, and each source of <see cref="GetUserDSNList"/>)
            /// and GenericUtils' reads under HKLM\SOFTWARE\Elvetia-Teltaza (the connect string) take this lock; the other registry reads don't.</summary>
            internal static readonly object RegistryLock = new object();

            /// <summary>The user data sources that use the given driver.</summary>
            public static List<ODBCDSN> GetUserDSNList(string driverName)
            {
                using (var k = Registry.CurrentUser.OpenSubKey(OdbcIni + "ODBC Data Sources"))
                {
                    if (k == null) return new List<ODBCDSN>();
                    return k.GetValueNames().Where(n => string.Equals(k.GetValue(n)?.ToString(), driverName, StringComparison.OrdinalIgnoreCase))
                        .Select(n => Read(Registry.CurrentUser, n)).Where(d => d != null).ToList();
                }
            }

            /// <summary>The named data source, from the user's sources or else the machine's; null if absent.</summary>
            public static ODBCDSN GetDSN(string dsnName)
            {
                if (string.IsNullOrEmpty(dsnName)) return null;
                return Read(Registry.CurrentUser, dsnName) ?? Read(Registry.LocalMachine, dsnName);
            }

            private static ODBCDSN Read(RegistryKey root, string dsnName)
            {
                lock (RegistryLock)
                using (var k = root.OpenSubKey(OdbcIni + dsnName))
                {
                    if (k == null) return null;
                    string driver;
                    using (var dataSources = root.OpenSubKey(OdbcIni + "ODBC Data Sources"))
                        driver = dataSources?.GetValue(dsnName)?.ToString() ?? k.GetValue("Driver")?.ToString();
                    return new ODBCDSN(dsnName, driver, k.GetValueNames().ToDictionary(n => n, n => k.GetValue(n)?.ToString() ?? string.Empty));
                }
            }
        }
    }
}
