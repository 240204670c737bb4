/*
 * Provides shared helpers for JSON and XML serialization, for rebuilding exceptions that arrive as
 * JSON, for building endpoint URLs, for reading settings from the Windows registry, and for UTF-8,
 * base64, file, date and HTML conversions. DeserializeObjectFromJson first logs the raw text and
 * then tests it with IsExceptionJson. When that test matches, it throws the exception rebuilt by
 * DeserializeExceptionFromJson and CreateSpecificExceptionFromJson instead of returning a T.
 * GetEndpointUrl relies on RegistryTestHost, which can write an empty value back to the registry.
 * No state is kept between calls, and each registry helper opens its key again.
 */
namespace PridaLix
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Data;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.Runtime.Remoting;
    using System.ServiceModel;
    using System.Text;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using System.Web;
    using DAO.Millewin;
    using DAO_BASE;
    using System.Reflection;
    using System.Data.SqlClient;

    public static class Utility
    {
        /// <summary>Serializza in un formato JSON l'oggetto in input</summary>
        /// <param name="obj">Oggetto da serializzare</param>
        public static string SerializeObjectToJson(Object obj)
        {
            string jsonString = JsonConvert.SerializeObject(obj);
            return jsonString;
        }

        /// <summary>Deserializza in un oggetto una stringa json in input</summary>
        /// <param name="json">Stringa Json da deserializzare</param>
        public static T DeserializeObjectFromJson<T>(string json)
        {
            // The raw text is logged before any parsing, so both normal payloads and serialized
            // exceptions reach the debug log.
            ManagerProxy.getInstance().DebugLogManager.LogResponse(json, "TELBELIA_Connector", MethodBase.GetCurrentMethod().Name, ".xml", false);

            // Only a serialized exception is thrown instead of returned; a normal response holding
            // the word "exception" in a field value is returned as data.
            if (IsExceptionJson(json))
            {
                throw DeserializeExceptionFromJson(json);

            }

            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>Vero se il testo è un'eccezione serializzata: un oggetto JSON con il nome della sua classe.</summary>
        public static bool IsExceptionJson(string json)
        {
            // The two string tests run first and short-circuit, so JObject.Parse is only reached
            // for text that contains "exception" in any case and starts with "{". A JSON array or
            // plain text returns false without being parsed.
            return json.ToLower().Contains("exception") && json.TrimStart().StartsWith("{") && JObject.Parse(json)["ClassName"] != null;
        }

        /// <summary>Converte il JSON che descrive un'eccezione in un'istanza del tipo Exception.</summary>
        /// <param name="json">Json da convertire</param>
        /// <returns>Un'eccezione specifica se è possibile determinarne il tipo o la classe Exception come fall back.</returns>
        public static Exception DeserializeExceptionFromJson(string json)
        {
            // Parsing to dynamic yields a JObject. Members such as ClassName or InnerException
            // that the JSON lacks therefore read as null instead of failing.
            dynamic exceptionData = JsonConvert.DeserializeObject<dynamic>(json);
            return CreateSpecificExceptionFromJson(exceptionData);
        }

        private static Exception CreateSpecificExceptionFromJson(dynamic exceptionData)
        {
            string typeName = exceptionData.ClassName;
            string message = exceptionData.Message;
            string stackTrace = exceptionData.StackTraceString;

            // The messageFault member only occurs in a serialized FaultException. For any other
            // exception the null-conditional chain leaves faultCode and faultReason null.
            dynamic innerException = exceptionData?.messageFault;
            string faultCode = innerException?.Code?.Name;
            string faultReason = innerException?.Reason?.Translations[0]?.Text;
            // Type.GetType with a bare name only searches mscorlib and the calling assembly. For
            // System.ServiceModel types the assembly-qualified name is appended so that
            // FaultException and its relatives can still be resolved.
            var exceptionType = Type.GetType(typeName);
            if (exceptionType == null && typeName.StartsWith("System.ServiceModel"))
            {
                exceptionType = Type.GetType(typeName + ", System.ServiceModel, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            }

            // The comparison is an exact type match. A subclass such as FaultException<T> does not
            // take this branch and goes through the reflection path below.
            if (exceptionType == typeof(FaultException))
            {
                FaultCode exceptionCode = null;
                FaultReason exceptionReason = null;

                // A code or reason is built only from non-empty text. Otherwise null is passed on
                // to the constructor.
                if (!string.IsNullOrEmpty(faultCode))
                {
                    exceptionCode = new FaultCode(faultCode);
                }

                if (!string.IsNullOrEmpty(faultReason))
                {
                    exceptionReason = new FaultReason(faultReason);
                }

                return new FaultException(exceptionReason, exceptionCode, message);

            }

            // When the type could not be resolved, exceptionType is null, so both lookups yield
            // null and the plain Exception fallback is used.
            var constructorParamsException = exceptionType?.GetConstructor(new[] { typeof(string), typeof(Exception) });
            var constructorParamsMessage = exceptionType?.GetConstructor(new[] { typeof(string) });
            // Inner exceptions are rebuilt recursively and depth-first before the outer one, and
            // the recursion stops where InnerException is absent. Only the (string, Exception)
            // constructor and the fallback keep the inner exception. A type with just a message
            // constructor drops it.
            Exception innerExceptionDataCasted = exceptionData.InnerException != null ? CreateSpecificExceptionFromJson(exceptionData.InnerException) : null;

            Exception exception;

            if (constructorParamsException != null)
            {
                exception = (Exception)constructorParamsException.Invoke(new object[] { message, innerExceptionDataCasted });
            }
            else if (constructorParamsMessage != null)
            {
                exception = (Exception)constructorParamsMessage.Invoke(new object[] { message });
            }
            else
            {
                // The fallback keeps the message, using empty text when it is null, and keeps the
                // rebuilt inner exception.
                exception = new Exception(message ?? "", innerExceptionDataCasted);
            }

            return exception;
        }

        /// <summary>
        /// Returns empty text for a missing element, so calls like Element(name).ValueNull() can be
        /// chained without null checks. For a present element, Value joins the text of all its
        /// descendants.
        /// </summary>
        internal static string ValueNull(this XElement xelement)
        {
            if (xelement == null)
            {
                return string.Empty;
            }
            else
            {
                return xelement.Value;
            }
        }

        /// <summary>
        /// This is the attribute counterpart: a missing attribute gives empty text rather than
        /// null.
        /// </summary>
        internal static string ValueNull(this XAttribute xelement)
        {
            if (xelement == null)
            {
                return string.Empty;
            }
            else
            {
                return xelement.Value;
            }
        }

        public static String ToXml(this Object objToSerialize)
        {
            // The serializer is built for the runtime type, so a derived object is written with
            // its own members. Because StringWriter reports UTF-16, the XML declaration in the
            // result says utf-16.
            XmlSerializer xmlserializer = new XmlSerializer(objToSerialize.GetType());
            using (StringWriter stringWriter = new StringWriter())
            {
                xmlserializer.Serialize(stringWriter, objToSerialize);
                return stringWriter.ToString();
            }
        }

        public static string GetEndpointUrl(string url, string provASL)
        {
            // Example without a test host: a path part "asl_siglaASL_" with provASL "BA" becomes
            // "aslba" at the final replace.
            string provUrl = url;
            string test_host_address = RegistryTestHost();
            if ((!String.IsNullOrEmpty(test_host_address)))
            {
                // Parsing the URL is only needed to extract the host, so a relative URL fails only
                // when a test host is configured.
                var pplUrl = new Uri(provUrl);
                var pplHost = pplUrl.Host;
                // This is a plain text replace over the whole URL, so every occurrence of the host
                // text changes, not only the host part.
                provUrl = provUrl.Replace(pplHost, test_host_address);

                // For URLs containing "NSSN", the placeholder segment is replaced with fixed text
                // here, so the final replace no longer finds it. Every "8080" anywhere in the URL
                // also becomes "8181".
                if (provUrl.Contains("NSSN"))
                {
                    provUrl = provUrl.Replace("asl_siglaASL_", "aslba_test");
                    provUrl = provUrl.Replace("8080", "8181");
                }
            }


            provUrl = provUrl.Replace("_siglaASL_", provASL.ToLower());
            return provUrl;
        }

        /// <summary>
        /// Funzione che ritorna il valore associato alla chiave del registry
        /// utilizzato per il test del nodo di scambio regionale
        /// </summary>
        /// <returns></returns>
        private static string RegistryTestHost()
        {
            Microsoft.Win32.RegistryKey key;
            try
            {
                // The key is opened writable because the inner catch may create the value. If the
                // key is missing, both the read and the write fail, and the outer catch returns
                // empty text.
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\mw_gate", true);
                string valore = "";
                try
                {
                    valore = key.GetValue("SIST_host_address_test").ToString();
                }
                catch (Exception)
                {
                    // A missing value makes ToString throw on null. Storing empty text leaves the
                    // setting present for later editing, while this call returns empty.
                    key.SetValue("SIST_host_address_test", "");
                }


                // The comparison ignores case, so any spelling of "test" maps to the built-in test
                // host.
                if (valore.ToLower() == "test")
                    valore = "pddasl-test.example";

                return valore;

            }
            catch (Exception)
            {
                return String.Empty;
            }

        }

        public static bool UseSelfSignedCertificate()
        {
            Microsoft.Win32.RegistryKey key;
            // The key is opened read-only, and only the exact text "1" enables the option. A
            // missing key or value, "true", or " 1" all give false.
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\mw_gate", false);
            try
            {
                string valore = "";
                try
                {
                    valore = key.GetValue("SIST_self_signed_certificate").ToString();
                    if (valore == "1")
                        return true;
                }
                catch (Exception)
                {

                }

                return false;

            }
            catch (Exception)
            {
                return false;
            }

        }



        public static string SetPinTypeFromRegistry()
        {
            Microsoft.Win32.RegistryKey key;
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\mw_gate", false);
            try
            {
                string valore = "";
                try
                {
                    // This only reads the stored text and writes nothing. A missing key or value
                    // gives empty text.
                    valore = key.GetValue("SIST_pin_type").ToString();
                    return valore;
                }
                catch (Exception)
                {

                }

                return "";

            }
            catch (Exception)
            {
                return "";
            }

        }

        public static string AppPath()
        {
            string appPath = null;
            try
            {
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\MILLEWIN.EXE");
                if (key != null)
                {
                    // The Path value may list several folders separated by ";", and only the first
                    // is kept. For example, "C:\A;C:\B" gives "C:\A".
                    string value = (string)key.GetValue("Path");
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        appPath = value.Contains(";") ? value.Substring(0, value.IndexOf(";")) : value;
                    }
                }
                if (!string.IsNullOrWhiteSpace(appPath))
                {
                    // A configured folder that no longer exists is discarded, so the application
                    // base directory is used instead.
                    if (!Directory.Exists(appPath))
                    {
                        appPath = null;
                    }
                }
            }
            catch (Exception)
            {

            }

            try
            {
                if (string.IsNullOrEmpty(appPath))
                {
                    appPath = AppDomain.CurrentDomain.BaseDirectory;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return appPath;
        }

        // COnverte una stringa, (in formato utf8), in bytes array
        public static byte[] ToBytesArray(this string stringToConvert)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            // GetBytes never adds a byte-order mark, so the result holds only the encoded
            // characters.
            return encoding.GetBytes(stringToConvert);
        }

        // Converte un bytes array in una stringa, (in formato utf8)
        public static string ToUtf8String(this byte[] stringToConvert)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            // With this default encoder, invalid UTF-8 sequences become U+FFFD instead of
            // throwing.
            return encoding.GetString(stringToConvert);
        }

        // Converte una stringa in base64
        public static string ToBase64(this string stringToEncode)
        {
            byte[] binaryDecoded = stringToEncode.ToBytesArray();
            // InsertLineBreaks adds a CRLF after every 76 output characters. Callers that need a
            // single-line value must remove them.
            return Convert.ToBase64String(binaryDecoded, Base64FormattingOptions.InsertLineBreaks);

        }

        //  Converte un bytes array in una stringa, (in formato base64)
        public static string ToBase64(this byte[] bytesToEncode)
        {
            return Convert.ToBase64String(bytesToEncode, Base64FormattingOptions.InsertLineBreaks);
        }

        public static DataSet XlmToDataset(string xml)
        {
            // Only empty text is rejected here. Any other non-XML input fails inside ReadXml.
            if (xml.Length == 0)
                throw new ArgumentNullException("xml");

            using (DataSet xmlDS = new DataSet())
            {
                using (StringReader stream = new StringReader(xml))
                using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    // InferSchema derives tables and columns from the element structure. Repeated
                    // child elements become rows of a table named after the element.
                    xmlDS.ReadXml(reader, XmlReadMode.InferSchema);
                    return xmlDS;
                }
            }

        }
        public static string HtmlFix(string xml)
        {

            // Markup characters are escaped, so "<a>" becomes "&lt;a&gt;" and the text shows
            // literally when embedded in HTML or XML.
            return System.Web.HttpUtility.HtmlEncode(xml);
        }

        public static byte[] FileToBytes(FileStream fs)
        {

            byte[] streamBuffer;

            // Get the length of the stream
            int count = (int)fs.Length;
            streamBuffer = new byte[count];
            fs.Read(streamBuffer, 0, count);

            // This closes the stream it was given, so the caller cannot use it afterwards. The
            // using block in the path overload then disposes an already closed stream.
            fs.Close();

            return streamBuffer;
        }

        /// <summary>
        /// Converts a file specified by its <paramref name="filePath"/> to a byte array.
        /// </summary>
        /// <param name="filePath">The path of the file to be converted to a byte array.</param>
        /// <returns>A byte array with the file content.</returns>
        public static byte[] FileToBytes(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists)
            {
                using (FileStream fs = fileInfo.OpenRead())
                {
                    return FileToBytes(fs);
                }
            }
            else
            {
                // Non-existence is checked up front so that the caller gets FileNotFoundException
                // carrying the path.
                throw new FileNotFoundException("File non trovato.", filePath);
            }
        }

        /// <summary>
        /// Reads the whole text content of the file specified as <paramref name="filePath"/>.
        /// </summary>
        /// <param name="filePath">File to be read.</param>
        /// <returns>The text of the file, or an empty string if it cannot be read.</returns>
        public static string FileToString(string filePath)
        {
            StreamReader sr = null;
            try
            {
                // StreamReader picks the encoding from a byte-order mark and falls back to UTF-8.
                sr = new StreamReader(filePath);
                string output = sr.ReadToEnd();
                sr.Close();
                return output;
            }
            catch (Exception ex)
            {
                if (sr != null)
                {
                    sr.Dispose();
                }

                // Every failure, including a missing file or denied access, returns empty text,
                // which cannot be told apart from an empty file.
                return string.Empty;
            }
        }

        public static Boolean isDate(String stringDate)
        {
            DateTime outDate;
            // TryParse uses the current culture, so whether a day-first or month-first string is
            // accepted depends on the machine settings.
            return DateTime.TryParse(stringDate, out outDate);
        }

        public static Boolean isDate(String stringDate, String format)
        {
            DateTime outDate;
            // With format "yyyyMMdd", an eight-digit string can match while a hyphenated one
            // cannot, whatever the machine culture.
            return DateTime.TryParseExact(stringDate, format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out outDate);
        }

        /// <summary>
        /// Effettua la conversione da una stringa contenente un base64 ad una testuale
        /// </summary>
        /// <param name="base64string"></param>
        public static string Base64ToString(string base64string)
        {
            byte[] data = Convert.FromBase64String(base64string);
            // ISO-8859-1 maps each byte to one character, so this is not the inverse of
            // ToBase64(string) for non-ASCII text. For example, "è" encoded there as two UTF-8
            // bytes comes back as two characters. The line breaks that ToBase64 inserts are
            // accepted, since FromBase64String ignores whitespace.
            return Encoding.GetEncoding("ISO-8859-1").GetString(data);

        }
    }
}
