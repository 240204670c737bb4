using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using Elvetia.Security;
using Microsoft.Win32;

namespace Utility
{
    /// <summary>
    /// Registry, debug-message, XML and window helpers of the gates and plug-ins. The registry and
    /// debug part behaves as Elvetia.Security's internal Tools (the same HKLM keys and levels).
    /// </summary>
    public static partial class Tools
    {
        /// <summary>Ordered by severity: MsgDbg compares them with the registry debug_level.</summary>
        public enum ErrorLevelTypes { DEBUG = 0, INFO = 1, WARN = 2, ERROR = 3, CRITICAL = 4, Debug = DEBUG, Info = INFO, Warning = WARN, Error = ERROR, Fatal = CRITICAL }

        public enum ContactAddressType { E_MAIL, CELLULARE, FISSO, PEC, Email = E_MAIL, Mobile = CELLULARE, Telefono = FISSO, Pec = PEC }

        public enum ServerResponseStatusTypes
        {
            UNDEFINED, SUCCESSFUL, SUCCESSFUL_WITH_WARNING, SUCCESFULLY_RESPONSE, SUCCESFULLY_WITH_WARNING_RESPONSE,
            SUCCESFULLY_RESPONSE_DO_RED, EROGATA, REJECTED_RESPONSE, FAILED, RECOVERABLE_ERROR, NON_RECOVERABLE_ERROR,
            TIMEOUT_ERROR, NO_INTERNET_ERROR, SERVER_OUT_ERROR
        }

        #region registry
        public static RegistryKey HKLM() => Registry.LocalMachine;

        public static string RegistryElvetiaKey() => @"SOFTWARE\Elvetia-Teltaza\";

        public static string RegistryMwGateKey() => @"SOFTWARE\Elvetia-Teltaza\mw_gate\";

        /// <summary>The value as text; empty when the key or the value is missing.</summary>
        public static string RegistryGet(RegistryKey root, string key, string valueName)
        {
            using (var k = root.OpenSubKey(key, false))
                return k?.GetValue(valueName, string.Empty).ToString() ?? string.Empty;
        }

        /// <summary>Writes the value, creating the key when missing.</summary>
        public static void RegistrySet(RegistryKey root, string key, string valueName, string value)
        {
            using (var k = root.CreateSubKey(key))
                k.SetValue(valueName, value ?? string.Empty);
        }

        public static bool RegistryKeyExists(RegistryKey root, string key)
        {
            using (var k = root.OpenSubKey(key, false))
                return k != null;
        }

        /// <summary>The host program folder (App Paths of MILLEWIN.EXE), else this program's folder.</summary>
        public static string GetMillewinDir() => RegistryUtility.GetAppPath() ?? AppDomain.CurrentDomain.BaseDirectory;
        #endregion

        #region debug messages
        /// <summary>
        /// Shows the message in a top-most box when the registry "debug" flag is "yes" and the
        /// level reaches the registry debug_level (ERROR when unreadable). Never throws.
        /// </summary>
        public static void MsgDbg(string functionName, string message, ErrorLevelTypes level)
        {
            MsgDbg("Tipo messaggio:  " + level + Environment.NewLine + "Funzione:  " + functionName + Environment.NewLine + Environment.NewLine + message, level);
        }

        public static void MsgDbg(string message, ErrorLevelTypes level = ErrorLevelTypes.DEBUG)
        {
            try
            {
                if (level < GetMillewinDebugLevel() || !IsMwDebugging()) return;
                TopMostMessageBox.Show(message, "NORVATEC DEBUG SYSTEM", MessageBoxButtons.OK,
                    level >= ErrorLevelTypes.ERROR ? MessageBoxIcon.Hand : MessageBoxIcon.Asterisk);
            }
            catch (Exception) { }
        }

        public static ErrorLevelTypes GetMillewinDebugLevel() =>
            Enum.TryParse(RegistryGet(HKLM(), RegistryElvetiaKey(), "debug_level").ToUpper(), out ErrorLevelTypes l) ? l : ErrorLevelTypes.ERROR;

        public static bool IsMwDebugging()
        {
            try { return RegistryGet(HKLM(), RegistryElvetiaKey(), "debug").ToLower() == "yes"; }
            catch (Exception) { return false; }
        }

        /// <summary>Does nothing: a place to set a breakpoint.</summary>
        public static void Nop() { }
        #endregion

        #region XML
        public static string DocumentElement(string xml)
        {
            var d = new XmlDocument();
            d.LoadXml(xml);
            return d.DocumentElement.Name;
        }

        public static string GetValue(string xml, string xpath)
        {
            var d = new XmlDocument();
            d.LoadXml(xml);
            return GetValue(d, xpath);
        }

        /// <summary>Inner text of the first node the XPath selects; empty when none.</summary>
        public static string GetValue(XmlDocument doc, string xpath) => doc.SelectSingleNode(xpath)?.InnerText ?? string.Empty;

        public static string GetValue(XmlDocument doc, XmlNamespaceManager nsmgr, string xpath) => doc.SelectSingleNode(xpath, nsmgr)?.InnerText ?? string.Empty;

        /// <summary>Sets the inner text of the node the XPath selects and returns the document text.</summary>
        public static string SetValue(string xml, string xpath, string value)
        {
            var d = new XmlDocument();
            d.LoadXml(xml);
            var n = d.SelectSingleNode(xpath);
            if (n != null) n.InnerText = value;
            return d.OuterXml;
        }

        /// <summary>Replaces the inner XML of the selected node (of its value, for an attribute).</summary>
        public static void SetXmlValue(XmlDocument doc, XmlNamespaceManager nsmgr, string xpath, string value)
        {
            var n = doc.SelectSingleNode(xpath, nsmgr);
            if (n == null) return;
            if (n is XmlAttribute) n.Value = value;
            else n.InnerXml = value;
        }

        public static int GetOccurrences(XmlDocument doc, string xpath) => doc.SelectNodes(xpath).Count;

        /// <summary>Inner text of the child element named so, ignoring case; empty when none.</summary>
        public static string GetCaseInsensitiveItemValue(XmlNode node, string name) =>
            node.ChildNodes.OfType<XmlNode>().FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))?.InnerText ?? string.Empty;

        public static string RemoveXmlDeclaration(string xml) => Regex.Replace(xml ?? string.Empty, @"^\s*<\?xml[^>]*\?>\s*", string.Empty);

        /// <summary>The outer XML of the first element inside the SOAP Body.</summary>
        public static string GetSoapBody(string soapXml)
        {
            var d = new XmlDocument();
            d.LoadXml(soapXml);
            var body = d.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Body");
            return body?.ChildNodes.OfType<XmlElement>().FirstOrDefault()?.OuterXml ?? string.Empty;
        }

        public static string GetIndentedXml(XmlDocument doc)
        {
            using (var sw = new StringWriter())
            using (var w = XmlWriter.Create(sw, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                doc.WriteTo(w);
                w.Flush();
                return sw.ToString();
            }
        }

        private static XslCompiledTransform LoadXslt(string xsltRelFileName, bool enableDocumentFunction)
        {
            var t = new XslCompiledTransform();
            t.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xsltRelFileName),
                enableDocumentFunction ? XsltSettings.TrustedXslt : XsltSettings.Default, new XmlUrlResolver());
            return t;
        }

        /// <summary>Applies the stylesheet found at the path relative to this program's folder.</summary>
        public static XmlDocument XsltTransformCore(XmlDocument input, string xsltRelFileName) => Transform(input, xsltRelFileName, false);

        public static XmlDocument XsltTransformWithEnableDocumentFunctionCore(XmlDocument input, string xsltRelFileName) => Transform(input, xsltRelFileName, true);

        public static string XsltTransformCore(string xml, string xsltRelFileName, bool enableDocumentFunction)
        {
            using (var sw = new StringWriter())
            using (var r = XmlReader.Create(new StringReader(xml)))
            {
                LoadXslt(xsltRelFileName, enableDocumentFunction).Transform(r, null, sw);
                return sw.ToString();
            }
        }

        public static string XsltTransformString(string xml, string xsltRelFileName) => XsltTransformCore(xml, xsltRelFileName, false);

        private static XmlDocument Transform(XmlDocument input, string xsltRelFileName, bool enableDocumentFunction)
        {
            var res = new XmlDocument();
            res.LoadXml(XsltTransformCore(input.OuterXml, xsltRelFileName, enableDocumentFunction));
            return res;
        }

        /// <summary>The data as a base 64 MIME part with the given content type (and optional file name).</summary>
        public static string MimeEncode(string data, string mimeType, string fileName = "", string encoding = "base64")
        {
            var sb = new StringBuilder();
            sb.Append("Content-Type: ").Append(mimeType).Append("\r\n");
            if (!string.IsNullOrEmpty(fileName)) sb.Append("Content-Disposition: attachment; filename=\"").Append(fileName).Append("\"\r\n");
            sb.Append("Content-Transfer-Encoding: base64\r\n\r\n");
            sb.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(data ?? string.Empty), Base64FormattingOptions.InsertLineBreaks));
            return sb.ToString();
        }
        #endregion

        #region text
        /// <summary>
        /// The host program keeps ids as hex text; a plain id is converted, one already in hex of the
        /// expected length (0: any even length) is left as it is.
        /// </summary>
        public static string ConvertToHexIfNeeded(this string id, int hexLength = 0)
        {
            if (string.IsNullOrEmpty(id)) return id;
            bool isHex = OnlyHexInString(id) && id.Length % 2 == 0 && (hexLength == 0 || id.Length == hexLength * 2);
            return isHex ? id : GenericUtils.ConvertToHex(id);
        }

        public static bool OnlyHexInString(string text) => !string.IsNullOrEmpty(text) && Regex.IsMatch(text, "^[0-9A-Fa-f]+$");

        public static string CapitalizeWords(string text) => CultureInfo.GetCultureInfo("it-IT").TextInfo.ToTitleCase((text ?? string.Empty).ToLower());

        /// <summary>Trims and collapses inner runs of blanks to one space.</summary>
        public static string SuperTrim(string text) => Regex.Replace((text ?? string.Empty).Trim(), @"\s+", " ");

        /// <summary>A blank after every character ("0102" gives "0 1 0 2 ").</summary>
        public static string InterspaceAll(string text) => string.Concat((text ?? string.Empty).Select(c => c + " "));

        /// <summary>True when the text is a valid date in the given format (YYYY, MM, DD tokens).</summary>
        public static bool IsDate(string text, string format) =>
            DateTime.TryParseExact(text, NetFormat(format), CultureInfo.InvariantCulture, DateTimeStyles.None, out _);

        /// <summary>
        /// Converts a date between formats: "CA" is the compile-time (assembly build) form
        /// "MMM dd yyyy" or any form DateTime can read; the result uses YYYY/MM/DD tokens.
        /// </summary>
        public static string DateFormat(string text, string fromFormat, string toFormat)
        {
            DateTime d;
            var ci = CultureInfo.InvariantCulture;
            bool ok = fromFormat == "CA"
                ? DateTime.TryParseExact(Regex.Replace(text.Trim(), @"\s+", " "), new[] { "MMM d yyyy", "MMM dd yyyy", "MMM d yyyy HH:mm:ss" }, ci, DateTimeStyles.None, out d) || DateTime.TryParse(text, ci, DateTimeStyles.None, out d)
                : DateTime.TryParseExact(text, NetFormat(fromFormat), ci, DateTimeStyles.None, out d);
            return ok ? d.ToString(NetFormat(toFormat), ci) : string.Empty;
        }

        private static string NetFormat(string f) => f.Replace("YYYY", "yyyy").Replace("DD", "dd").Replace("hh", "HH");

        private static readonly Random _rnd = new Random();

        /// <summary>A random id of the given number of digits.</summary>
        public static string GetNumericalId(int length) => GetId(length, false, false, true);

        /// <summary>A random id of the given length drawn from the chosen character classes.</summary>
        public static string GetId(int length, bool upper, bool lower, bool digits)
        {
            string chars = (upper ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ" : "") + (lower ? "abcdefghijklmnopqrstuvwxyz" : "") + (digits || !(upper || lower) ? "0123456789" : "");
            lock (_rnd) return new string(Enumerable.Range(0, length).Select(_ => chars[_rnd.Next(chars.Length)]).ToArray());
        }

        /// <summary>The array an object holds (a COM SAFEARRAY or any sequence), items converted to T.</summary>
        public static T[] GetArrayFromObject<T>(object value)
        {
            if (value is T[] arr) return arr;
            if (value is System.Collections.IEnumerable e && !(value is string)) return e.Cast<object>().Select(o => (T)Convert.ChangeType(o, typeof(T))).ToArray();
            return new[] { (T)Convert.ChangeType(value, typeof(T)) };
        }
        #endregion

        #region files
        /// <summary>The path itself when free, else the same name with " (n)" before the extension.</summary>
        public static string GetUniqueFilename(string path)
        {
            string dir = Path.GetDirectoryName(path), name = Path.GetFileNameWithoutExtension(path), ext = Path.GetExtension(path);
            for (int i = 1; File.Exists(path); i++) path = Path.Combine(dir, name + " (" + i + ")" + ext);
            return path;
        }

        public static void SaveCertificateToFile(X509Certificate2 certificate, string fileName) =>
            File.WriteAllBytes(fileName, certificate.Export(X509ContentType.Cert));

        /// <summary>Raw DEFLATE (no zlib header), as SAML redirect bindings expect.</summary>
        public static byte[] DeflateData(byte[] data)
        {
            using (var ms = new MemoryStream())
            {
                using (var ds = new DeflateStream(ms, CompressionMode.Compress)) ds.Write(data, 0, data.Length);
                return ms.ToArray();
            }
        }

        private static void LogExchange(string kind, string text, string service, string method, bool enabled, string ext)
        {
            if (!enabled) return;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", service);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, method + "_" + kind + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ext), text);
        }

        /// <summary>Writes the request sent to a service under Log\&lt;service&gt; beside the program.</summary>
        public static void LogRequest(string text, string service, string method, bool enabled, string ext) => LogExchange("request", text, service, method, enabled, ext);

        public static void LogResponse(string text, string service, string method, bool enabled, string ext) => LogExchange("response", text, service, method, enabled, ext);
        #endregion

        #region windows
        [DllImport("user32.dll", EntryPoint = "ShowWindow")] private static extern bool ShowWindowNative(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll", EntryPoint = "BringWindowToTop")] private static extern bool BringWindowToTopNative(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "SetFocus")] private static extern IntPtr SetFocusNative(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)] private static extern IntPtr FindWindowNative(string lpClassName, string lpWindowName);

        // Without user32 (Mono on Linux) the windows are looked up among this process's forms, where an in-process
        // component's windows are.
        private static T Win32<T>(Func<T> native, Func<T> managed)
        {
            try { return native(); }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException) { return managed(); }
        }

        public static IntPtr FindWindow(string lpClassName, string lpWindowName) => Win32(() => FindWindowNative(lpClassName, lpWindowName),
            () => Application.OpenForms.Cast<Form>().Where(f => f.Text == lpWindowName).Select(f => f.Handle).FirstOrDefault());

        public static bool ShowWindow(IntPtr hWnd, int nCmdShow) => Win32(() => ShowWindowNative(hWnd, nCmdShow), () =>
        {
            if (Control.FromHandle(hWnd) is Form f && nCmdShow == 1) f.WindowState = FormWindowState.Normal;
            return true;
        });

        public static bool BringWindowToTop(IntPtr hWnd) => Win32(() => BringWindowToTopNative(hWnd), () => { Control.FromHandle(hWnd)?.BringToFront(); return true; });

        public static IntPtr SetFocus(IntPtr hWnd) => Win32(() => SetFocusNative(hWnd), () => { Control.FromHandle(hWnd)?.Focus(); return hWnd; });
        [DllImport("user32.dll")] private static extern bool SetWindowPos(IntPtr hWnd, IntPtr after, int x, int y, int cx, int cy, uint flags);

        /// <summary>Puts the window at the bottom of the z-order without moving or activating it.</summary>
        public static void WindowSendToBack(IntPtr hWnd) => SetWindowPos(hWnd, new IntPtr(1), 0, 0, 0, 0, 0x0013);

        /// <summary>Shows a warning; true when the user chose to leave (OK of an OK/Cancel box when askToExit).</summary>
        public static bool ExitWithWarning(string message, string detail, string title, bool askToExit)
        {
            string text = string.IsNullOrEmpty(detail) ? message : message + Environment.NewLine + detail;
            var res = TopMostMessageBox.Show(text, string.IsNullOrEmpty(title) ? "ATTENZIONE" : title,
                askToExit ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return res == DialogResult.OK;
        }
        #endregion
    }

    public static class ToolsExtensionMethods
    {
        /// <summary>The request as JSON for the logs (method, address, headers, body); requestStr gets the body.</summary>
        public static string Serialize(this System.Net.Http.HttpRequestMessage request, Newtonsoft.Json.JsonSerializerSettings settings, ref string requestStr)
        {
            requestStr = request.Content?.ReadAsStringAsync().Result;
            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                Method = request.Method.Method, Uri = request.RequestUri?.ToString(),
                Headers = request.Headers.ToDictionary(h => h.Key, h => string.Join(",", h.Value)), Body = requestStr
            }, settings);
        }

        /// <summary>The response as JSON for the logs (status, headers, body), with the body of its request.</summary>
        public static string Serialize(this System.Net.Http.HttpResponseMessage response, Newtonsoft.Json.JsonSerializerSettings settings, string requestStr) =>
            Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                StatusCode = (int)response.StatusCode, response.ReasonPhrase,
                Headers = response.Headers.ToDictionary(h => h.Key, h => string.Join(",", h.Value)),
                Body = response.Content?.ReadAsStringAsync().Result, Request = requestStr
            }, settings);

        /// <summary>
        /// Checks a contact of the given kind. When invalid, message says why and example shows
        /// the expected form (e-mail; Italian mobile 3xxxxxxxxx; landline 0xxxxxx; +39/0039 allowed).
        /// </summary>
        public static bool IsValid(Tools.ContactAddressType type, string address, out string message, out string example) =>
            address.IsValid(type, out message, out example);

        public static bool IsValid(this string address, Tools.ContactAddressType type, out string message, out string example)
        {
            string a = (address ?? string.Empty).Trim();
            if (type == Tools.ContactAddressType.E_MAIL || type == Tools.ContactAddressType.PEC)
            {
                example = "nome@dominio.it";
                bool ok = Regex.IsMatch(a, @"^[^@\s]+@[^@\s]+\.[A-Za-z]{2,}$");
                message = ok ? string.Empty : "Indirizzo e-mail non valido: " + a;
                return ok;
            }
            string digits = Regex.Replace(a, @"[\s./-]", string.Empty);
            if (digits.StartsWith("+39")) digits = digits.Substring(3);
            else if (digits.StartsWith("0039")) digits = digits.Substring(4);
            bool mobile = type == Tools.ContactAddressType.CELLULARE;
            example = mobile ? "3331234567" : "0612345678";
            bool valid = mobile ? Regex.IsMatch(digits, @"^3\d{8,9}$") : Regex.IsMatch(digits, @"^0\d{5,10}$");
            message = valid ? string.Empty : (mobile ? "Numero di cellulare non valido: " : "Numero di telefono non valido: ") + a;
            return valid;
        }
    }
}
