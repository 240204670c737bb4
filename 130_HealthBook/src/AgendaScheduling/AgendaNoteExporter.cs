/*
 * Sends GET, POST and PUT calls through RestSharp with JWT authentication, turns JSON replies into
 * XML, and can apply a stylesheet file from a data folder to that XML. When a nation-specific
 * resource enables it, each call leaves trace files under a log folder: request summary, raw
 * reply, converted reply and, for non-OK status, an error file. The request helpers share one
 * sequence: CreateClient, Execute, CaptureError, then LogRestCall, which in turn calls
 * ConvertResponseToXml and BuildXmlWrapper. BaseFolder is the shared state behind every data and
 * log path, so it must hold a folder before any of these run. Small date helpers turn a
 * month-formatted string into its first or last day.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.IO;
using Eu.Teltaza.MilleCommons.Utility;
using Newtonsoft.Json;
using System.Xml;
using log4net;
using Eu.Teltaza.MilleCommons.Beans;
using System.Globalization;
using RestSharp;
using System.Linq;
using System.Text;
using RestSharp.Authenticators;
using HealthBook;
using System.Net;
using ParameterModels;

namespace AgendaScheduling
{
    static partial class AgendaNoteExporter
    {
        public static SalutePersonale CurrentSession = null;
        private static string stateValue = null;
        private static string stateDetail = null;
        /// <summary>
        /// Root for both the data and the log folders; Path.Combine in GetDataDirectory and
        /// GetLogDirectory throws ArgumentNullException while this is null.
        /// </summary>
        private static string BaseFolder;

        /// <summary>
        /// Fills one record with name, value and kind and appends it to the list. Nothing checks
        /// for duplicates, so adding the same name twice gives two entries, and
        /// GetRequestWithParameterList sends both.
        /// </summary>
        private static void AddRequestParameter(this List<NamedValueRecord> parameters, string name, string value, ParameterType type)
        {
            NamedValueRecord record = default(NamedValueRecord);
            record.ParamName = name;
            record.ParamValue = value;
            record.ParamKind = type;
            parameters.Add(record);
        }

        /// <summary>
        /// Drops the day and the time of day, keeping year and month; any day of a month maps to
        /// the 1st of that month at midnight.
        /// </summary>
        public static DateTime FirstDayOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        /// <summary>
        /// DateTime.DaysInMonth supplies the last day, so leap years are handled: February gives
        /// the 29th in a leap year and the 28th otherwise. The time of day is reset to midnight.
        /// </summary>
        public static DateTime LastDayOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        public static string ToFirstDayString(this string value)
        {
            // ParseExact with the invariant culture throws FormatException unless the input
            // matches the first StringTable format exactly. The parsed date is moved to the 1st of
            // its month and written with the second format.
            return FirstDayOfMonth(DateTime.ParseExact(value, StringTable.Decoder.B39Pl1jCsE(-1579586457 ^ -1579612601), CultureInfo.InvariantCulture)).ToString(StringTable.Decoder.B39Pl1jCsE(unchecked(-1971464976 - -1386983790) ^ -584455042));
        }

        public static string ToLastDayString(this string value)
        {
            // Same parse-and-format path as ToFirstDayString, but the parsed date is moved to the
            // month's last day, so the day in the input does not matter.
            return LastDayOfMonth(DateTime.ParseExact(value, StringTable.Decoder.B39Pl1jCsE(1835314845 >> 5 ^ 57364308), CultureInfo.InvariantCulture)).ToString(StringTable.Decoder.B39Pl1jCsE(unchecked(1784443307 - -322798168) ^ 2107219491));
        }

        private static string GetDataDirectory()
        {
            // Creates the data folder on demand, so callers can build file paths under it without
            // checking that it exists first.
            string aFilePath = System.IO.Path.Combine(BaseFolder, StringTable.Decoder.B39Pl1jCsE(unchecked(166453038 + 347876605) ^ 514352659));
            if (!System.IO.Directory.Exists(aFilePath))
            {
                System.IO.Directory.CreateDirectory(aFilePath);
            }
            return aFilePath;
        }

        private static void SetDataDirectory(string value)
        {
        }

        private static string GetLogDirectory()
        {
            // The two subfolders are created only when the log folder itself is missing. If the
            // log folder exists but a subfolder was removed, this method does not recreate it.
            string aFilePath = System.IO.Path.Combine(BaseFolder, StringTable.Decoder.B39Pl1jCsE(-518798621 ^ -518805337));
            if (!System.IO.Directory.Exists(aFilePath))
            {
                System.IO.Directory.CreateDirectory(aFilePath);
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(aFilePath, StringTable.Decoder.B39Pl1jCsE(-653526454 >> 6 ^ -10205769)));
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(aFilePath, StringTable.Decoder.B39Pl1jCsE(unchecked(-(-189456893)) ^ 189434761)));
            }
            return aFilePath;
        }

        private static void SetLogDirectory(string value)
        {
        }

        private static bool IsLoggingEnabled()
        {
            // The cast needs the resource to be a string. A null resource makes the
            // case-insensitive Equals below return false, which turns logging off.
            var nation = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(StringTable.Decoder.B39Pl1jCsE(1247612004 >> 2 ^ 311891451), StringTable.Decoder.B39Pl1jCsE(1326197464 ^ 1326202960));
            return StringTable.Decoder.B39Pl1jCsE(unchecked(-(1858693731)) ^ -1858688347).Equals(nation, StringComparison.OrdinalIgnoreCase);
        }

        private static string XmlToJson(string xmlInput)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlInput);
            // With omitRootObject set, the root element's name is left out and the JSON starts
            // with the root's content. LoadXml throws XmlException on malformed input.
            return JsonConvert.SerializeXmlNode(doc, Newtonsoft.Json.Formatting.None, omitRootObject: true);
        }

        private static BookingBean DeserializeBooking(string jsontext)
        {
            BookingBean rest;
            // A new XmlSerializer is built on each call. Deserialize throws
            // InvalidOperationException when the text is not valid XML for BookingBean.
            XmlSerializer serializer = new XmlSerializer(typeof(BookingBean));
            using (TextReader reader = new StringReader(jsontext))
            {
                rest = (BookingBean)serializer.Deserialize(reader);
            }
            return rest;
        }

        private static FHIRBookingBean DeserializeFhirBooking(string xmlInput)
        {
            FHIRBookingBean rest;
            // Same pattern as DeserializeBooking, for FHIRBookingBean.
            XmlSerializer serializer = new XmlSerializer(typeof(FHIRBookingBean));
            using (TextReader reader = new StringReader(xmlInput))
            {
                rest = (FHIRBookingBean)serializer.Deserialize(reader);
            }
            return rest;

        }

        private static bool IsInConfiguredList(string path)
        {
            bool rest = false;
            // The list lookup happens only when the nation resource differs, ignoring case, from
            // the StringTable value; otherwise the result stays false.
            var nation = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(StringTable.Decoder.B39Pl1jCsE(536557918 >> 3 ^ 67070990), StringTable.Decoder.B39Pl1jCsE(-1802374489 ^ -1802397669));
            if (!StringTable.Decoder.B39Pl1jCsE(~-1193294355 ^ 1193308488).Equals(nation, StringComparison.OrdinalIgnoreCase))
            {
                // Splits the StringTable list on '|' and looks for an exact, case-sensitive match.
                // With a list "a|b", path "b" gives true and "B" gives false.
                rest = new List<string>(StringTable.Decoder.B39Pl1jCsE(1008215846 ^ 1008225748).Split('|')).Contains(path);
            }
            return rest;
        }

        private static void LogRestCall(string msg, string path, string extraPath, RestClient client, RestRequest request, RestResponse response, bool isHl7Request)
        {
            // Nothing is written unless logging is on and the second nation check below passes.
            if (IsLoggingEnabled())
            {
                string pathAssistito = "";
                // The path part of every file name is path alone, or path and extraPath joined by
                // a StringTable separator when extraPath is not empty.
                if (string.IsNullOrEmpty(extraPath))
                {
                    pathAssistito = path;
                }
                else
                {
                    pathAssistito = path + StringTable.Decoder.B39Pl1jCsE(-518798621 ^ -518786481) + extraPath;
                }
                var nation = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(StringTable.Decoder.B39Pl1jCsE(unchecked(69612715 + 28398292) ^ 97990503), StringTable.Decoder.B39Pl1jCsE(unchecked(890721346 - -443465310) ^ 1334214494));
                if (!StringTable.Decoder.B39Pl1jCsE(554331307 ^ 554324883).Equals(nation, StringComparison.OrdinalIgnoreCase))
                {
                    // BuildUri joins the client base URL, the resource and the query parameters,
                    // so the logged URI is the one that was sent.
                    var requesturi = client.BuildUri(request).ToString();
                    var tokenResource = "";
                    var tokenType = "";
                    // The two token values are read from the request parameters by name. They stay
                    // empty strings when no parameter has that name.
                    var tokenParam = request.Parameters.FirstOrDefault(p => p.Name == StringTable.Decoder.B39Pl1jCsE(-1450925580 >> 3 ^ 2103095403 ^ -380596420));
                    if (tokenParam != null)
                    {
                        tokenResource = tokenParam.Value.ToString();
                    }
                    tokenParam = request.Parameters.FirstOrDefault(p => p.Name == StringTable.Decoder.B39Pl1jCsE(unchecked(2038059274 + 659675531) ^ -1591881299 ^ -987699010));
                    if (tokenParam != null)
                    {
                        tokenType = tokenParam.Value.ToString();
                    }
                    // ResponseUri may be null when no response arrived.
                    var responseUri = response.ResponseUri?.ToString();
                    var responseContent = response.Content;
                    var hl7direction = "";
                    // The direction string enters the file name, keeping traces for the two
                    // request kinds apart.
                    if (isHl7Request)
                    {
                        hl7direction = StringTable.Decoder.B39Pl1jCsE(-1107674679 ^ -1107667043);
                    }
                    else
                    {
                        hl7direction = StringTable.Decoder.B39Pl1jCsE(-1136997467 ^ -1137007135);
                    }
                    // Each file path is joined by plain concatenation, so the StringTable pieces
                    // between the parts must supply any separators. msg has one substring replaced
                    // before it becomes part of the name.
                    var filePath = GetLogDirectory() + StringTable.Decoder.B39Pl1jCsE(-1776483021 ^ -1776456877) + hl7direction + StringTable.Decoder.B39Pl1jCsE(547124815 >> 1 ^ 273550219) + pathAssistito + StringTable.Decoder.B39Pl1jCsE(-1309053638 ^ -1309080766) + msg.Replace(StringTable.Decoder.B39Pl1jCsE(1746217302 ^ 1746233396), StringTable.Decoder.B39Pl1jCsE(-1326504430 ^ -1326508354)) + StringTable.Decoder.B39Pl1jCsE(176919781 >> 3 ^ 22092828);
                    // File.WriteAllText overwrites an existing file. A second call with the same
                    // path, extraPath and msg therefore keeps only the latest request summary.
                    File.WriteAllText(filePath, StringTable.Decoder.B39Pl1jCsE(-1100902498 << 4 ^ -434595984) + request.Method.ToString() + StringTable.Decoder.B39Pl1jCsE(1017742211 << 2 ^ -223977308) + requesturi + StringTable.Decoder.B39Pl1jCsE(1640296904 ^ 838526004 ^ 1346272062) + tokenResource + StringTable.Decoder.B39Pl1jCsE(458376031 ^ 458370435) + tokenType);
                    filePath = GetLogDirectory() + StringTable.Decoder.B39Pl1jCsE(-1136997467 ^ -1137007267) + hl7direction + StringTable.Decoder.B39Pl1jCsE(-2083207608 ^ -2083195164) + pathAssistito + StringTable.Decoder.B39Pl1jCsE(707755632 >> 6 ^ 11064193) + msg.Replace(StringTable.Decoder.B39Pl1jCsE(unchecked(751976769 - -1010199753) ^ 1762193256), StringTable.Decoder.B39Pl1jCsE(1008215846 ^ 1008211850)) + StringTable.Decoder.B39Pl1jCsE(1998922152 << 6 ^ -918027136);
                    // The raw reply file stores the response URI, status code, error message and
                    // body. The URI may be null when no reply came back.
                    string xmlResponseContent = string.Format(StringTable.Decoder.B39Pl1jCsE(-1104626195 ^ -1104620801), responseUri, response.StatusCode, response.ErrorMessage, response.Content);
                    File.WriteAllText(filePath, xmlResponseContent);
                    // Passing msg as requestUri lets ConvertResponseToXml write its own log file
                    // as well, unless msg equals the one StringTable value it skips.
                    string responseXml = ConvertResponseToXml(responseContent, path, extraPath, msg);
                    filePath = GetLogDirectory() + StringTable.Decoder.B39Pl1jCsE(unchecked(1451211594 + -1228976450) ^ 222258416) + hl7direction + StringTable.Decoder.B39Pl1jCsE(-1411744099 ^ -1411756495) + pathAssistito + StringTable.Decoder.B39Pl1jCsE(unchecked(-1971464976 - -1386983790) ^ -584456154) + msg.Replace(StringTable.Decoder.B39Pl1jCsE(-1802374489 ^ -1802390587), StringTable.Decoder.B39Pl1jCsE(-1158750469 ^ -1158746537)) + StringTable.Decoder.B39Pl1jCsE(-1073676704 << 2 ^ 235194);
                    File.WriteAllText(filePath, responseXml);

                    // The error file is also written when no HTTP reply came back, because
                    // StatusCode then differs from OK too.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        string errContent = string.Format(StringTable.Decoder.B39Pl1jCsE(unchecked(-(-928607522)) ^ 928580202), response.StatusCode, response.ErrorMessage, response.Content);
                        filePath = GetLogDirectory() + StringTable.Decoder.B39Pl1jCsE(-(-518785055) ^ 518809319) + hl7direction + StringTable.Decoder.B39Pl1jCsE(1008215846 ^ 1008211850) + pathAssistito + StringTable.Decoder.B39Pl1jCsE(-430073508 ^ -430049500) + msg.Replace(StringTable.Decoder.B39Pl1jCsE(unchecked(-1007482609 + 1513346660) ^ 505847313), StringTable.Decoder.B39Pl1jCsE(-1104626195 ^ -1104638655)) + StringTable.Decoder.B39Pl1jCsE(unchecked(1600081130 - -659027756) ^ -2035864618);
                        File.WriteAllText(filePath, errContent);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same file naming as LogRestCall, with the request text as the name part. It
        /// writes the supplied response text as given, without calling any service.
        /// </summary>
        private static void WriteLogFile(string request, string path, string extraPath, string responce, bool isHl7Request)
        {
            if (IsLoggingEnabled())
            {
                string pathAssistito = "";
                if (string.IsNullOrEmpty(extraPath))
                {
                    pathAssistito = path;
                }
                else
                {
                    pathAssistito = path + StringTable.Decoder.B39Pl1jCsE(-1309053638 ^ -1309057642) + extraPath;
                }
                var hl7direction = "";
                if (isHl7Request)
                {
                    hl7direction = StringTable.Decoder.B39Pl1jCsE(unchecked(1598152585 + 1131719193) ^ -1565071370);
                }
                else
                {
                    hl7direction = StringTable.Decoder.B39Pl1jCsE(258907120 ^ 258930100);
                }
                // The request text has one substring replaced before it goes into the file name.
                // An existing file with the same name is overwritten.
                File.WriteAllText(GetLogDirectory() + StringTable.Decoder.B39Pl1jCsE(1835314845 >> 5 ^ 57363340) +
                    hl7direction + StringTable.Decoder.B39Pl1jCsE(1579819324 ^ 1579815312) +
                    pathAssistito + StringTable.Decoder.B39Pl1jCsE(2051291203 << 4 ^ -1539052984) +
                    request.Replace(StringTable.Decoder.B39Pl1jCsE(749368233 ^ 749351627), StringTable.Decoder.B39Pl1jCsE(-1617786782 ^ -1617774386)) +
                    StringTable.Decoder.B39Pl1jCsE(925135788 ^ 925113442), responce);
            }
        }

        private static string BuildXmlWrapper(string xmlContent)
        {
            // Builds the text that ConvertResponseToXml hands to Json.NET's DeserializeXmlNode, so
            // the lines added here must form valid JSON around the content.
            string detailType = StringTable.Decoder.B39Pl1jCsE(-503547465 ^ -503572907);
            string detailData = StringTable.Decoder.B39Pl1jCsE(1428445919 ^ 1428433629);
            var detailinfo = new StringBuilder();
            detailinfo.AppendLine(StringTable.Decoder.B39Pl1jCsE(-2083207608 ^ -2083211682));
            detailinfo.AppendLine(StringTable.Decoder.B39Pl1jCsE(~1551482005 ^ -1551486090) + detailType + StringTable.Decoder.B39Pl1jCsE(-1802374489 ^ -1802403195));
            // Two replacements are applied to the content before it is embedded, and the chained
            // Replace calls run in the order written.
            string xmlCleanContent = xmlContent.Replace(StringTable.Decoder.B39Pl1jCsE(490411347 ^ 490431869), StringTable.Decoder.B39Pl1jCsE(-1670442344 >> 3 ^ -1185364199)).Replace(StringTable.Decoder.B39Pl1jCsE(1746217302 ^ 1746229600), StringTable.Decoder.B39Pl1jCsE(unchecked(1854290333 + 1089886653) ^ -1350769820));
            detailinfo.AppendLine(StringTable.Decoder.B39Pl1jCsE(-1073676704 << 2 ^ 231836) + detailData + StringTable.Decoder.B39Pl1jCsE(-189712623 ^ -189708453) + xmlCleanContent);
            detailinfo.AppendLine(StringTable.Decoder.B39Pl1jCsE(554331307 ^ 554310911));
            detailinfo.AppendLine(StringTable.Decoder.B39Pl1jCsE(unchecked(-685355347 - 802682845) ^ -1488050556));
            // AppendLine ends each piece with Environment.NewLine.
            return detailinfo.ToString();
        }

        /// <summary>
        /// <para>Nome oggetto: </para> ConvertResponseToXml
        /// <para>Descrizione: </para>Converte la risposta JSON in xml, salvando il messaggio nel log se previsto.
        /// </summary>
        private static string ConvertResponseToXml(string jsonContent, string path, string extraPath, string requestUri)
        {
            string xmlBody = "";
            string pathAssistito = "";
            if (string.IsNullOrEmpty(extraPath))
            {
                pathAssistito = path;
            }
            else
            {
                pathAssistito = path + StringTable.Decoder.B39Pl1jCsE(2132465852 ^ 2132469776) + extraPath;
            }
            // An empty string skips all work and gives back an empty string.
            if (jsonContent != "")
            {
                var comossage = BuildXmlWrapper(jsonContent);
                // Logging is skipped when requestUri equals one StringTable value.
                // TransformResponse passes a fixed StringTable value as requestUri, so whether
                // this check skips its log depends on those two values matching.
                if (IsLoggingEnabled() && requestUri != StringTable.Decoder.B39Pl1jCsE(unchecked(-(-928607522)) ^ 928587128))
                {
                    string filePath = "";
                    // The configured list chooses between two StringTable pieces in the file name;
                    // the rest of the name matches in both branches.
                    if (IsInConfiguredList(path))
                    {
                        filePath = GetLogDirectory() + StringTable.Decoder.B39Pl1jCsE(-1579586457 ^ -1579613537) + StringTable.Decoder.B39Pl1jCsE(132546432 ^ 132518356) + StringTable.Decoder.B39Pl1jCsE(-1776483021 ^ -1776470625) + pathAssistito + StringTable.Decoder.B39Pl1jCsE(unchecked(-(1858693731)) ^ -1858667547) + requestUri.Replace(StringTable.Decoder.B39Pl1jCsE(1862853591 << 5 ^ -518243454), StringTable.Decoder.B39Pl1jCsE(1862853591 << 5 ^ -518239668)) + StringTable.Decoder.B39Pl1jCsE(554331307 ^ 554310865);
                    }
                    else
                    {
                        filePath = GetLogDirectory() + StringTable.Decoder.B39Pl1jCsE(-1579586457 ^ -1579613537) + StringTable.Decoder.B39Pl1jCsE(unchecked(1451211594 + -1228976450) ^ 222258252) + StringTable.Decoder.B39Pl1jCsE(-1776483021 ^ -1776470625) + pathAssistito + StringTable.Decoder.B39Pl1jCsE(unchecked(-(1858693731)) ^ -1858667547) + requestUri.Replace(StringTable.Decoder.B39Pl1jCsE(1862853591 << 5 ^ -518243454), StringTable.Decoder.B39Pl1jCsE(1862853591 << 5 ^ -518239668)) + StringTable.Decoder.B39Pl1jCsE(554331307 ^ 554310865);
                    }
                    File.WriteAllText(filePath, comossage);
                }
                // DeserializeXmlNode parses the wrapper as JSON and builds an XmlDocument from it;
                // InnerXml returns that document's markup as one string.
                xmlBody = JsonConvert.DeserializeXmlNode(comossage).InnerXml;
            }
            return xmlBody;
        }

        /// <summary>
        /// <para>Nome oggetto: </para> TransformResponse
        /// <para>Descrizione: </para>Applica la trasformazione XSLT presente nella cartella associata all'enumerazione del prodotto 
        /// e restituisce la stringa nel formato adeguato . TRASFORMAZIONE COMUNE.
        /// </summary>
        private static string TransformResponse(string jsoncontent, string path, string extraPath)
        {
            // Converts the reply first. The stylesheet then works on the XML form, not on the
            // JSON.
            string xmlBody = ConvertResponseToXml(jsoncontent, path, extraPath, StringTable.Decoder.B39Pl1jCsE(258907120 ^ 258927530));
            // Applica la trasformazione
            string filePath = "";
            // The stylesheet file is named after path, inside one of two folder pieces picked by
            // IsInConfiguredList.
            if (IsInConfiguredList(path))
            {
                filePath = GetDataDirectory() + StringTable.Decoder.B39Pl1jCsE(-1842898032 ^ -1785095817 ^ 129921649) + path + StringTable.Decoder.B39Pl1jCsE(-1532275367 ^ -1532287501);
            }
            else
            {
                filePath = GetDataDirectory() + StringTable.Decoder.B39Pl1jCsE(unchecked(219003150 - -1028357331) ^ 1247364471) + path + StringTable.Decoder.B39Pl1jCsE(-495857286 ^ -495869526);
            }
            String xmlTrasform = "";
            // With no stylesheet on disk, the converted XML is returned as is, so callers get
            // plain XML instead of an error.
            if (System.IO.File.Exists(filePath))
            {
                var file = File.ReadAllText(filePath);
                // The stylesheet text and the manager proxy's XmlResolver go to TransformXml; the
                // resolver is used to load any files the stylesheet refers to.
                xmlTrasform = MilleUtilsExtensionMethods.TransformXml(xmlBody, file, DAO.Millewin.ManagerProxy.getInstance().XmlResolver);
            }
            else
            {
                xmlTrasform = xmlBody;
            }
            return xmlTrasform;
        }

        /// <summary>
        /// <para>Nome oggetto: </para> GetRequestWithParameterList
        /// <para>Descrizione: </para>La routine effettua la chiamata REST RC al servizio prefissato.
        /// </summary>
        private static string GetRequestWithParameterList(string path, string methodrest, string extraPath, string serviceUrl, List<NamedValueRecord> customParams)
        {

            // The path argument goes to CreateClient, where JwtAuthenticator sends it as the
            // bearer token. The timeout is 60000 ms, that is 60 seconds.
            var client = CreateClient(StringTable.Decoder.B39Pl1jCsE(-1100902498 << 4 ^ -434599734), path, 60000);
            var request = new RestRequest();
            request.Method = RestSharp.Method.Get;

            // Each record is added with its own kind, so one list can hold query, header or other
            // parameters. The final true asks RestSharp to encode the value.
            if (customParams != null && customParams.Count > 0)
            {
                foreach (var item in customParams)
                {
                    request.AddParameter(item.ParamName, item.ParamValue, item.ParamKind, true);
                }
            }

            request.Resource = serviceUrl;

            request.RequestFormat = DataFormat.Json;
            // The service is called synchronously. The caller gets the body as text even when the
            // status is not OK.
            var response = client.Execute(request);

            CaptureError(response, false);

            string JsonResult = response.Content;

            // methodrest becomes the path argument of LogRestCall, so it shapes the log file names
            // and the configured-list check.
            LogRestCall(serviceUrl, methodrest, extraPath, client, request, response, false);

            return JsonResult;
        }

        /// <summary>
        /// <para>Nome oggetto: </para> GetRequestWithParams
        /// <para>Descrizione: </para>La routine effettua la chiamata REST RC al servizio prefissato.
        /// </summary>
        private static string GetRequestWithParams(string path, string methodrest, string extraPath, string serviceUrl, params string[] aParams)
        {

            var client = CreateClient(StringTable.Decoder.B39Pl1jCsE(-1073676704 << 2 ^ 231594), path, 60000);
            var request = new RestRequest();
            request.Method = RestSharp.Method.Get;
            // Each value is appended to the resource with the same StringTable format, in the
            // order given. With two values, two formatted segments follow serviceUrl. The values
            // are not encoded here.
            if (aParams != null && aParams.Length > 0)
            {
                var strParams = new StringBuilder(serviceUrl);
                foreach (var item in aParams)
                {
                    strParams.AppendFormat(StringTable.Decoder.B39Pl1jCsE(-565764298 ^ -565743962), item);
                }
                serviceUrl = strParams.ToString();
            }

            request.Resource = serviceUrl;

            request.RequestFormat = DataFormat.Json;
            var response = client.Execute(request);

            CaptureError(response, false);

            string JsonResult = response.Content;

            LogRestCall(serviceUrl, methodrest, extraPath, client, request, response, false);

            return JsonResult;
        }

        /// <summary>
        /// <para>Nome oggetto: </para> CreateClient
        /// <para>Descrizione: </para>Inizializza oggetto RestClient 
        /// </summary>
        private static RestClient CreateClient(string url, string path, int timeout)
        {
            // JwtAuthenticator adds an Authorization bearer header holding the string passed as
            // path. The timeout is given in milliseconds and turned into a TimeSpan.
            var options = new RestClientOptions(url.ToString())
            {
                Authenticator = new JwtAuthenticator(path)
                ,
                Timeout = TimeSpan.FromMilliseconds(timeout)
            };
            return new RestClient(options);
        }

        /// <summary>
        /// <para>Nome oggetto: </para> PostBookingData
        /// <para>Descrizione: </para>La routine effettua la chiamata REST RC al servizio prefissato per il servizio AddJsonBody .
        /// </summary>
        private static string PostBookingData(string path, string methodrest, string extraPath, string serviceUrl, string JsonInput)
        {

            // flag stays true when methodrest matches neither body type. In that case no request
            // is sent and the input JSON is returned unchanged.
            bool flag = true;
            var client = CreateClient(StringTable.Decoder.B39Pl1jCsE(-873126481 ^ -873114491), path, 60000);
            var request = new RestRequest();
            request.Method = RestSharp.Method.Post;
            if (methodrest == StringTable.Decoder.B39Pl1jCsE(-1830299063 ^ -1830310955))
            {
                flag = false;
                // The JSON is read into a typed object before AddJsonBody serializes it again.
                // Under Json.NET defaults, properties that BookingPrepare does not declare are
                // dropped from the body.
                request.AddJsonBody(JsonConvert.DeserializeObject<BookingPrepare>(JsonInput));
            }
            else if (methodrest == StringTable.Decoder.B39Pl1jCsE(-1291823524 ^ -1291837494))
            {
                flag = false;
                // The second accepted method name sends its body shaped as AnnotationInsert, by
                // the same read-and-serialize path.
                request.AddJsonBody(JsonConvert.DeserializeObject<AnnotationInsert>(JsonInput));
            }
            if (!flag)
            {
                request.Resource = serviceUrl;

                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);

                CaptureError(response, false);

                // Once a request is sent, the reply body replaces the input as the return value.
                JsonInput = response.Content;

                LogRestCall(serviceUrl, methodrest, extraPath, client, request, response, false);
            }
            return JsonInput;
        }

        /// <summary>
        /// <para>Nome oggetto: </para> PutBookingData
        /// <para>Descrizione: </para>La routine effettua la chiamata REST RC al servizio prefissato per il servizio AddJsonBody .
        /// </summary>
        private static string PutBookingData(string path, string methodrest, string extraPath, string serviceUrl, string JsonInput)
        {

            bool flag = true;
            var client = CreateClient(StringTable.Decoder.B39Pl1jCsE(unchecked(-1559449280 - -1404393074) ^ -155027816), path, 60000);
            var request = new RestRequest();
            request.Method = RestSharp.Method.Put;
            // Three method names are accepted, and all three send a BookingFinalize body. Any
            // other name returns the input without a call.
            if (methodrest == StringTable.Decoder.B39Pl1jCsE(-286922840 ^ 682494447 ^ -968122711) || methodrest == StringTable.Decoder.B39Pl1jCsE(-1372061266 << 2 ^ -1193262624) || methodrest == StringTable.Decoder.B39Pl1jCsE(-430073508 ^ -430059368))
            {
                flag = false;
                request.AddJsonBody(JsonConvert.DeserializeObject<BookingFinalize>(JsonInput));
            }
            if (!flag)
            {
                request.Resource = serviceUrl;

                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);

                CaptureError(response, false);

                // As in PostBookingData, the reply body is returned only when a request was sent.
                JsonInput = response.Content;

                LogRestCall(serviceUrl, methodrest, extraPath, client, request, response, false);
            }
            return JsonInput;
        }

    }

}
