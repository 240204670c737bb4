using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Xsl;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace Utility
{
    /// <summary>
    /// Helpers shared by the host program's add-ons: the host program database settings (its ODBC
    /// DSN), conversions of the host program's text formats, registry options and small checks.
    /// </summary>
    public static partial class GenericUtils
    {
        public enum DbServerType { Local, PostgreSQL, Unknown }
        public enum UtilMgrStartMode { PRONTUARIO, TABELLE, SALVATAGGIO_SENZA_ALLEGATI, SALVATAGGIO_COMPLETO_CON_ALLEGATI, SALVATAGGIO_TESTI, SALVATAGGIO_PAZIENTI_UTENTE, RIPRISTINO_ALLEGATI, RIPRISTINO }
        public enum C128StartType { A, B, C }

        private const string ElvetiaKey = @"SOFTWARE\Elvetia-Teltaza";

        private static string Reg(string subKey, string name, string def = "")
        {
            lock (ODBCMngr.ODBCManager.RegistryLock)
            using (var k = Registry.LocalMachine.OpenSubKey(subKey == null ? ElvetiaKey : ElvetiaKey + "\\" + subKey))
                return k?.GetValue(name)?.ToString() ?? def;
        }

        #region the host program database
        /// <summary>
        /// The ODBC DSN name of the host program database, taken from the "DSN=" part of
        /// HKLM\SOFTWARE\Elvetia-Teltaza\Database "Connectstring".
        /// </summary>
        public static string MilleDbCnnString()
        {
            string cs = Reg("Database", "Connectstring");
            var dsn = cs.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("DSN=", StringComparison.OrdinalIgnoreCase));
            return dsn != null ? dsn.Substring(4) : cs;
        }

        /// <summary>Connection settings of the DSN (psqlODBC values under ODBC.INI, user first then machine).</summary>
        public static DBConnectionParams GetParamsFromMillePs_dsn(string dsn)
        {
            var d = ODBCMngr.ODBCManager.GetDSN(dsn);
            if (d == null) return null;
            var p = new DBConnectionParams
            {
                HostName = d.GetDSNServerName().ToLower() == "localhost" ? "127.0.0.1" : d.GetDSNServerName(),
                DataBaseName = d.GetDSNDatabaseName(),
                UserName = d.GetDSNUserName(),
                UserPassword = d.GetDSNUserPass(),
            };
            if (int.TryParse(d.GetDSNPort(), out int port)) p.PortNumber = port;
            return p;
        }

        public static DBConnectionParams GetParamsFromDnsName(string dsn) => GetParamsFromMillePs_dsn(dsn);

        /// <summary>The same DSN, but on this machine (portable mode works on the local copy).</summary>
        public static DBConnectionParams GetParamsForLocalMillePs_dsn(string dsn)
        {
            var p = GetParamsFromMillePs_dsn(dsn);
            if (p != null && ModalitaPortatileAttiva()) p.HostName = "127.0.0.1";
            return p;
        }

        public static DbServerType getServerType(string dsn)
        {
            var d = ODBCMngr.ODBCManager.GetDSN(dsn);
            if (d == null) return DbServerType.Unknown;
            return d.GetDSNDriverName().IndexOf("PostgreSQL", StringComparison.OrdinalIgnoreCase) >= 0 || !string.IsNullOrEmpty(d.GetDSNServerName())
                ? DbServerType.PostgreSQL : DbServerType.Local;
        }

        public static string GetMillewinServerIp() => GetParamsFromMillePs_dsn(MilleDbCnnString())?.HostName ?? string.Empty;

        public static string _getIpAddressFromMillePs_dsn() => GetMillewinServerIp();

        /// <summary>Name of the PostgreSQL DSN whose server is the given address, else the host program DSN.</summary>
        public static string _getDsnNameFromIpAddress(string ip)
        {
            var d = ODBCMngr.ODBCManager.GetUserDSNList("PostgreSQL Unicode").FirstOrDefault(x => x.GetDSNServerName() == ip);
            return d?.GetDSNName() ?? MilleDbCnnString();
        }

        /// <summary>The laptop DSNs of portable mode: every PostgreSQL DSN other than the host program's.</summary>
        public static List<ODBCMngr.ODBCDSN> _load_laptop_dsn_cnn()
        {
            string main = MilleDbCnnString().ToLower();
            return ODBCMngr.ODBCManager.GetUserDSNList("PostgreSQL Unicode").Where(x => x.GetDSNName().ToLower() != main).ToList();
        }

        public static bool _ping_front_end(string host)
        {
            try { using (var p = new Ping()) return p.Send(host, 2000).Status == IPStatus.Success; }
            catch { return false; }
        }

        public static bool IsLocalIpAddress(string host)
        {
            try
            {
                var hostIps = Dns.GetHostAddresses(host);
                var localIps = Dns.GetHostAddresses(Dns.GetHostName());
                return hostIps.Any(h => IPAddress.IsLoopback(h) || localIps.Contains(h));
            }
            catch { return false; }
        }

        /// <summary>Portable mode: the NewRRS copy of the database on this PC is enabled.</summary>
        public static bool ModalitaPortatileAttiva() => Reg(null, "NewRRS_portable_enabled").ToLower() == "yes";

        public static bool IsPostazioneH12() => Reg(null, "abilita_postazione_H12", "NO").ToUpper() == "SI";

        /// <summary>A workstation whose database lives on another PC.</summary>
        public static bool IsPsClientWorkStation() => !IsLocalIpAddress(GetMillewinServerIp());

        public static bool IsSyncPrescriptionsEnabled() => StrToYesNo(Reg("OPZIONI", "sync_prescrizioni"), false);

        public static bool isDematAttiva() => StrToYesNo(Reg("OPZIONI", "demat_attiva"), false);

        public static bool BackupAllegatiLocale() => StrToYesNo(Reg("OPZIONI", "backup_allegati_locale"), false);

        public static string GetDirImmagini()
        {
            string dir = Reg("OPZIONI", "imgdir");
            return string.IsNullOrEmpty(dir) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Immagini") : dir;
        }

        private static RegistryKey PostgresKey()
        {
            using (var k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PostgreSQL\Installations"))
            {
                string first = k?.GetSubKeyNames().FirstOrDefault();
                return first == null ? null : k.OpenSubKey(first);
            }
        }

        /// <summary>The PostgreSQL installation's folders; else those the control centre's "Postgresql Registry Key" menu writes (database HomePostgres, PgData).</summary>
        public static object GetPostresqlFolderFromRegistry() { using (var k = PostgresKey()) return k?.GetValue("Base Directory") ?? Reg("database", "HomePostgres", null); }

        public static object GetPostresqlDataFolderFromRegistry() { using (var k = PostgresKey()) return k?.GetValue("Data Directory") ?? Reg("database", "PgData", null); }

        public static string GetPostgresqlServiceName() { using (var k = PostgresKey()) return k?.GetValue("Service ID")?.ToString() ?? string.Empty; }

        /// <summary>Starts the host program's maintenance tool (UtilMgr.exe beside the host program) in the given mode.</summary>
        public static void StartUtilMgr(UtilMgrStartMode mode, string file = "")
        {
            string exe = Path.Combine(Tools.GetMillewinDir(), "UtilMgr.exe");
            Process.Start(exe, ("/" + mode + " " + (string.IsNullOrEmpty(file) ? "" : "\"" + file + "\"")).Trim());
        }

        public static List<string> GetListaAslPerFlissi59Bis() =>
            Reg("OPZIONI", "asl_flussi59bis").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
        #endregion

        #region text conversions
        /// <summary>A SQL text literal: quoted with inner quotes doubled; null gives NULL.</summary>
        public static string FsSql(object value) => value == null ? "NULL" : "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";

        public static string ToQuote(string value) => FsSql(value);

        public static string ConvertToHex(string value) => string.Concat(Encoding.Default.GetBytes(value ?? string.Empty).Select(b => b.ToString("X2")));

        public static string esa2string(string hex)
        {
            if (string.IsNullOrEmpty(hex) || hex.Length % 2 != 0 || !Regex.IsMatch(hex, "^[0-9A-Fa-f]+$")) return hex;
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return Encoding.Default.GetString(bytes);
        }

        /// <summary>The host program's yes values are S, SI, Y, YES, 1, TRUE; empty gives the default.</summary>
        public static bool StrToYesNo(string value, bool defaultValue = false)
        {
            if (string.IsNullOrWhiteSpace(value)) return defaultValue;
            return new[] { "S", "SI", "Y", "YES", "1", "TRUE", "T" }.Contains(value.Trim().ToUpperInvariant());
        }

        public static string YesNoToStr(bool value) => value ? "S" : "N";

        public static bool string2logic(string value) => StrToYesNo(value, false);

        public static bool String2Logic(string value) => string2logic(value);

        public static int string2integer(string value) => int.TryParse((value ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : 0;

        public static int StrToInt(string value, int defaultValue) => int.TryParse((value ?? "").Trim(), out int r) ? r : defaultValue;

        public static double string2double(string value) =>
            double.TryParse((value ?? "").Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double r) ? r : 0;

        public static bool IsNumeric(string value) => double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _);

        public static bool IsNumber(string value) => !string.IsNullOrEmpty(value) && value.All(char.IsDigit);

        public static bool isAlphaNumeric(string value) => !string.IsNullOrEmpty(value) && value.All(char.IsLetterOrDigit);

        /// <summary>A list in the "fincata" form of the rules engine: each item followed by '|'.</summary>
        public static string lista_fincata_make(IEnumerable<string> items) => items == null ? string.Empty : string.Concat(items.Select(i => i + "|"));

        public static byte[] base64Decode(string value) => Convert.FromBase64String(value);

        public static string base64Encode(byte[] value) => Convert.ToBase64String(value);

        public static byte[] EncodeAsBinary(string fileName) => File.ReadAllBytes(fileName);

        public static byte[] getFileSteam(string fileName) => File.ReadAllBytes(fileName);

        public static string GetMD5HashFromString(string value)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(b => b.ToString("x2")));
        }

        public static string RemoveXMLInvalidChar(string xml) =>
            xml == null ? null : new string(xml.Where(c => XmlConvert.IsXmlChar(c)).ToArray());

        public static string DecodeXmlEscapedCharsForJson(string text) => WebUtility.HtmlDecode(text);

        /// <summary>Reads a &lt;printStream&gt;&lt;type/&gt;&lt;value/&gt;&lt;/printStream&gt; document: type and value.</summary>
        public static KeyValuePair<string, string> GetPrintStream(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return new KeyValuePair<string, string>(doc.SelectSingleNode("//printStream/type")?.InnerText ?? string.Empty,
                doc.SelectSingleNode("//printStream/value")?.InnerText ?? string.Empty);
        }

        public static string TransformXml(string xml, string xsl, XmlResolver resolver)
        {
            var xslt = new XslCompiledTransform();
            using (var xr = XmlReader.Create(new StringReader(xsl), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = resolver }))
                xslt.Load(xr, XsltSettings.TrustedXslt, resolver);
            using (var input = XmlReader.Create(new StringReader(xml)))
            using (var sw = new StringWriter())
            {
                xslt.Transform(input, null, sw);
                return sw.ToString();
            }
        }

        public static bool IsValidJSON(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;
            try { JToken.Parse(value); return true; } catch { return false; }
        }

        /// <summary>Three dot-separated base64url parts whose header is a JSON object and which has not expired.</summary>
        public static bool IsValidJwt(string token)
        {
            if (string.IsNullOrWhiteSpace(token)) return false;
            var parts = token.Split('.');
            if (parts.Length != 3) return false;
            try
            {
                JObject.Parse(B64Url(parts[0]));
                var payload = JObject.Parse(B64Url(parts[1]));
                var exp = payload["exp"];
                return exp == null || DateTimeOffset.FromUnixTimeSeconds((long)exp) > DateTimeOffset.UtcNow;
            }
            catch { return false; }
        }

        private static string B64Url(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Encoding.UTF8.GetString(Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '=')));
        }

        public static T DeepClone<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                var f = new BinaryFormatter();
                f.Serialize(ms, obj);
                ms.Position = 0;
                return (T)f.Deserialize(ms);
            }
        }

        /// <summary>The street number at the end of an address; the address keeps the street only.</summary>
        public static string CivicNumberFromIndirizzo(ref string indirizzo)
        {
            var m = Regex.Match(indirizzo ?? string.Empty, @"^(.*?)[\s,]+(n\.?\s*)?(\d+[\w/]*)\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) return string.Empty;
            indirizzo = m.Groups[1].Value.Trim();
            return m.Groups[3].Value;
        }

        public static bool IsCivicNumber(string value) => Regex.IsMatch((value ?? "").Trim(), @"^\d+\s*[a-zA-Z]?(/\w+)?$|\b(snc|s\.n\.c\.)\b", RegexOptions.IgnoreCase);

        /// <summary>AIC (minsan) code of a medicine in the 6-character base 32 of the pharmaceutical barcodes.</summary>
        public static string MinsanToBase32(int minsan)
        {
            const string alphabet = "0123456789BCDFGHJKLMNPQRSTUVWXYZ";
            var sb = new StringBuilder();
            for (int i = 0; i < 6; i++) { sb.Insert(0, alphabet[minsan % 32]); minsan /= 32; }
            return sb.ToString();
        }

        public static string Base32ToMinsan(string value)
        {
            const string alphabet = "0123456789BCDFGHJKLMNPQRSTUVWXYZ";
            long n = 0;
            foreach (char c in value.Trim().ToUpperInvariant()) n = n * 32 + alphabet.IndexOf(c);
            return n.ToString("D9");
        }

        /// <summary>
        /// The text to print with a Code 128 font: start character, data, checksum and stop
        /// (values below 95 are shifted by 32, the others by 100). Set C packs pairs of digits.
        /// </summary>
        public static string Code128(string text, C128StartType start)
        {
            var values = new List<int> { start == C128StartType.A ? 103 : start == C128StartType.B ? 104 : 105 };
            if (start == C128StartType.C)
            {
                if (text.Length % 2 != 0) text = "0" + text;
                for (int i = 0; i < text.Length; i += 2) values.Add(int.Parse(text.Substring(i, 2)));
            }
            else
                foreach (char c in text) values.Add(start == C128StartType.A && c < 32 ? c + 64 : c - 32);
            int sum = values[0];
            for (int i = 1; i < values.Count; i++) sum += values[i] * i;
            values.Add(sum % 103);
            values.Add(106);
            return string.Concat(values.Select(v => (char)(v < 95 ? v + 32 : v + 100)));
        }
        #endregion

        #region dates
        /// <summary>0 for Sunday to 6 for Saturday.</summary>
        public static int DayOfWeek(DateTime date) => (int)date.DayOfWeek;

        public static int DayDiff(DateTime from, DateTime to) => (int)(to.Date - from.Date).TotalDays;

        public static int CalcolaEta(DateTime birth)
        {
            var today = DateTime.Today;
            int age = today.Year - birth.Year;
            return birth.Date > today.AddYears(-age) ? age - 1 : age;
        }

        /// <summary>Italian national holidays, Easter Monday included.</summary>
        public static bool IsHoliday(DateTime date)
        {
            var fixedDays = new[] { "0101", "0601", "2504", "0105", "0206", "1508", "0111", "0812", "2512", "2612" };
            if (fixedDays.Contains(date.ToString("ddMM"))) return true;
            int y = date.Year, a = y % 19, b = y / 100, c = y % 100, d = b / 4, e = b % 4, f = (b + 8) / 25, g = (b - f + 1) / 3;
            int h = (19 * a + b - d - g + 15) % 30, i = c / 4, k = c % 4, l = (32 + 2 * e + 2 * i - h - k) % 7, m = (a + 11 * h + 22 * l) / 451;
            var easter = new DateTime(y, (h + l - 7 * m + 114) / 31, (h + l - 7 * m + 114) % 31 + 1);
            return date.Date == easter.AddDays(1);
        }
        #endregion

        #region crypto and passwords
        public static RSACryptoServiceProvider GetCryptoProvider(string certPath) => GetCryptoProvider(new X509Certificate2(certPath));

        public static RSACryptoServiceProvider GetCryptoProvider(X509Certificate2 certificate)
        {
            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(certificate.GetRSAPublicKey().ExportParameters(false));
            return rsa;
        }

        /// <summary>The text encrypted with the certificate's public key (PKCS#1), in base 64.</summary>
        public static string EncryptBase64(RSACryptoServiceProvider key, string text) =>
            Convert.ToBase64String(key.Encrypt(Encoding.UTF8.GetBytes(text), false));

        /// <summary>The content of a PKCS#7 signed envelope (base 64 text or DER); other data is returned as it is.</summary>
        public static byte[] extract_from_mime_pkcs7(byte[] data)
        {
            try
            {
                string text = Encoding.ASCII.GetString(data);
                byte[] der = Regex.IsMatch(text.Trim(), @"^[A-Za-z0-9+/=\r\n]+$") ? Convert.FromBase64String(text) : data;
                var cms = new SignedCms();
                cms.Decode(der);
                return cms.ContentInfo.Content;
            }
            catch { return data; }
        }

        public static string Generate_Password(int length = 10)
        {
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";
            var bytes = new byte[length];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            return new string(bytes.Select(b => chars[b % chars.Length]).ToArray());
        }

        public static string MessageToSendPWDByMail(string pwd, string documento) =>
            "La password per aprire il " + documento + " allegato alla mail precedente è: " + pwd;
        #endregion

        #region processes and system
        /// <summary>The processes of a program named without ".exe"; Mono runs a program as mono-sgen, so there the one its
        /// command line (/proc/&lt;pid&gt;/cmdline) starts. One that ends while the list is read is left out.</summary>
        public static Process[] GetProcessesByName(string name) =>
            Process.GetProcesses().Where(p => name.Equals(ProgramName(p), StringComparison.OrdinalIgnoreCase)).ToArray();

        /// <summary>The process's name; for Mono's, the program's file name without extension (the first argument
        /// of its command line that is no option). Null for one that has ended.</summary>
        public static string ProgramName(Process p)
        {
            try
            {
                if (!p.ProcessName.StartsWith("mono"))
                    return p.ProcessName;
                string program = File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0').Skip(1).FirstOrDefault(a => !a.StartsWith("-"));
                return program == null ? p.ProcessName : Path.GetFileNameWithoutExtension(program);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Whether a process of that program runs.</summary>
        public static bool IsProcessRunning(string name) => GetProcessesByName(name).Length > 0;

        /// <summary>Kills the processes of that name; true when at least one was found and killed.</summary>
        public static bool FindAndKillProcess(string name)
        {
            bool killed = false;
            foreach (var p in GetProcessesByName(name))
                try { p.Kill(); killed = true; } catch { }
            return killed;
        }

        /// <summary>Windows 7 / Server 2008 R2 (6.1) or later.</summary>
        public static bool IsWinVersionCompatible() =>
            Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version >= new Version(6, 1);
        #endregion
    }
}
