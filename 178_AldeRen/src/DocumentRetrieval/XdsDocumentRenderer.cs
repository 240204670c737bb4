/*
 * Builds a text response for an XML retrieval request by filling markers in a template string. A
 * fresh template gets the current timestamp and a new GUID. Then the request's key node is split
 * on '|' into repository id, document id and an extra value. The document is fetched through
 * DalbenoXDSbManager and decoded as UTF-8, and its text and the other values replace further
 * markers. Two StringBuilders, current and buffer, take turns: each step clears one and refills it
 * from the other with one replacement. Any failure inside the try puts the exception message into
 * the template instead, so the method returns text rather than throwing.
 */
using Eu.Teltaza.BrisaRex;
namespace DocumentRetrieval
{
    class XdsDocumentRenderer
    {
        /// <summary>
        /// Shared by every instance; assigned once in the static constructor.
        /// </summary>
        private static log4net.ILog Log;
        /// <summary>
        /// Returns the filled template, or the error form of it when parsing, lookup or retrieval
        /// fails.
        /// </summary>
        public string RenderDocument(string request)
        {
            Log.Warn(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                .E0hH8AuDxT(-69628606 ^ 1442090022 ^ -1372780384));
            System.Text.StringBuilder current;
            // The starting template; every later step works on a copy of this text.
            current = new System.Text.StringBuilder(D8ulSRjuZ121TpUkWA.KY9aZCsJYhiyi8H4Aq
                .CWQaKDfZJ(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(unchecked(-1965136840 - -727105901) ^
                        -1238028673)));
            System.Text.StringBuilder buffer;
            buffer = new System.Text.StringBuilder();
            System.DateTime now;
            now = System.DateTime.Now;
            // The timestamp uses local time from DateTime.Now, formatted with the string passed to
            // ToString.
            buffer.Append(current.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ.E0hH8AuDxT(1901745837 ^ 1901744381),
                now.ToString(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(-986587812 << 6 ^ 1282888032))));
            current.Remove(0, current.Length);
            // A new GUID is made on each call, so two responses for the same request differ here.
            current.Append(buffer.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ.E0hH8AuDxT(1931530169 >> 5 ^
                        60358909),
                System.Guid.NewGuid().ToString()));
            string output;
            output = "";
            try
            {
                System.Xml.XmlDocument document;
                document = new System.Xml.XmlDocument();
                // Malformed XML makes LoadXml throw, which lands in the catch block below.
                document.LoadXml(request);
                System.Xml.XmlNamespaceManager namespaces;
                namespaces = new System.Xml
                    .XmlNamespaceManager(document.NameTable);
                // The prefix must be registered before the XPath queries below, which are resolved
                // through this manager.
                namespaces.AddNamespace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(-1261541598 ^ -1261540134), sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(unchecked(-(-1033568344)) ^ 1033571142));
                string documentKey;
                // If the query matches nothing, SelectSingleNode returns null and reading
                // InnerText throws, which sends the request to the error path.
                documentKey = document.SelectSingleNode(
                        sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                            .E0hH8AuDxT(1480801606 ^
                                1480798540), namespaces)
                    .InnerText.Trim();
                char[] separators;
                separators = new char[1]
                    { '|' };
                string[] keyParts;
                // For example, "R1|D7|X" gives three parts, while "R1|D7" gives two and is
                // rejected. "a|b|c|d" passes, and its fourth part is ignored. "||" passes with
                // three empty strings.
                keyParts = documentKey.Split(separators);
                if (keyParts.Length < 3)
                    throw new System.Exception(
                        sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                            .E0hH8AuDxT(-1661091819 ^ -540930582 ^
                                1128251797) +
                        documentKey + sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                            .E0hH8AuDxT(1516256891 ^ 1516253951));
                string repositoryId, documentId, extraValue;
                repositoryId = keyParts[0];
                documentId = keyParts[1];
                extraValue = keyParts[2];
                Log.Debug(
                    sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ.E0hH8AuDxT(-1713236642 ^
                        -1713235458) + repositoryId +
                    sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ.E0hH8AuDxT(1901745837 ^
                        1901746815) + documentId);
                string nodeValue;
                nodeValue = document.SelectSingleNode(
                        sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                            .E0hH8AuDxT(-1970385590 ^
                                -1970388548), namespaces)
                    .InnerText.Trim();
                document.SelectSingleNode(
                        sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                            .E0hH8AuDxT(-212528598 ^
                                -212525212), namespaces)
                    .InnerText.Trim();
                document.SelectSingleNode(
                        sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                            .E0hH8AuDxT(1847123798 ^
                                1847120624), namespaces)
                    .InnerText.Trim();
                buffer.Remove(0, buffer.Length);
                // Only buffer receives this substitution; current keeps the earlier text, so the
                // next step must read from buffer or nodeValue is lost.
                buffer.Append(current.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(unchecked(-1965136840 - -727105901) ^ -1238029095), nodeValue));
                DalbenoXDSbManager manager;
                manager = new DalbenoXDSbManager();
                manager.LogLevel_File = AldeRen.DalbenoSettings.Instance.pluginloglevel;
                manager.LogLevel_Database =
                    Eu.Teltaza.BrisaRex.LoggingLevel.Warn;
                // The web service address comes from DalbenoSettings; SOAP 1.2 is used with a send
                // timeout of 10000.
                manager.WebServiceEndpoint.Url = AldeRen.DalbenoSettings.Instance.ipaddress;
                manager.WebServiceEndpoint.Version = Eu.Teltaza.BrisaRex.SoapVersion.Version12;
                manager.WebServiceEndpoint.SendTimeout = 10000;
                // The security endpoint is left with an empty URL and SoapVersion.None.
                manager.SecurityEndpoint.Url = "";
                manager.SecurityEndpoint
                    .Version = Eu.Teltaza.BrisaRex.SoapVersion.None;
                manager.SecurityEndpoint.SendTimeout = 10000;
                manager.LogLevel_File = LoggingLevel.Debug;
                XDSbDocument retrieved;
                // The request goes to the manager using the first two key parts.
                retrieved = manager.RetrieveDocumentSet(repositoryId, documentId);
                string content;
                content = string.Format(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(-443416429 ^ -443413139), retrieved.mimeType);
                System.Text.Encoding encoding;
                // Document bytes are decoded as UTF-8.
                encoding = System.Text.Encoding.UTF8;
                string documentText;
                documentText = "";
                // A null FileByteStream raises an exception whose message ends with the full key,
                // and that message then appears in the output.
                if (retrieved.FileByteStream !=
                    null)
                {
                    content += encoding.GetString(retrieved.FileByteStream);
                    documentText = encoding.GetString(retrieved.FileByteStream);
                }
                else
                {
                    throw new System.Exception(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                        .E0hH8AuDxT(unchecked(954204282 - 1110485542) ^
                            -156280806) +
                        documentKey);
                }

                current.Remove(0, current.Length);
                // The retrieved text is placed into the template that buffer holds, which now has
                // timestamp, GUID and nodeValue filled in.
                current.Append(buffer.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ.E0hH8AuDxT(-212528598 ^
                        -212525918),
                    documentText));
                buffer.Remove(0, buffer.Length);
                buffer.Append(current.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(unchecked(1755019673 - 926783980) ^ 828233787),
                    sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ.E0hH8AuDxT(1939368329 >> 3 ^
                        242420381)));
                current.Remove(0, current.Length);
                current.Append(buffer.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ.E0hH8AuDxT(-1932157302 ^
                        -1932158658),
                    sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ.E0hH8AuDxT(~1637493735 ^ -1637493806)));
                buffer.Remove(0, buffer.Length);
                // The third key part is substituted here, after the document text, so a marker
                // inside the retrieved text that matches this one would also be replaced.
                buffer.Append(current.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(-928763401 ^ -928761507), extraValue));
                current.Remove(0, current.Length);
                current.Append(buffer.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(1872096642 ^ 1872094566),
                    sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                        .E0hH8AuDxT(unchecked(-2112399871 + 1384992986) ^ -727406477)));
                // The last replacement wrote into current, so current holds the finished text.
                output = current.ToString();
            }
            catch (System.Exception ex)
            {
                string message = ex.Message;
                buffer.Remove(0, buffer.Length);
                // For failures raised before the retrieved text is placed, current still holds the
                // template with only the timestamp and GUID filled in, and the error text is built
                // from that.
                buffer.Append(current.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(unchecked(-1965136840 - -727105901) ^ -1238031821),
                    sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ.E0hH8AuDxT(2034772517 ^
                        2034770769)));
                current.Remove(0, current.Length);
                // The exception message is inserted as it is, without escaping.
                current.Append(buffer.ToString().Replace(sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                        .E0hH8AuDxT(unchecked(-1633361308 - -1416122849) ^ -217238543),
                    message));
                buffer.Remove(0, buffer.Length);
                // Append copies the contents of current into buffer, and the result is returned.
                buffer.Append(current);
                output = buffer.ToString();
            }

            // The whole response is logged at debug level, whether it is the success or the error
            // form.
            Log.Debug(
                sYHDdTHsdW5pPIAqAQX.gHnfghHU8Pa5Cv9IoSZ
                    .E0hH8AuDxT(-69628606 ^ 1442090022 ^ -1372780344) +
                System.Environment.NewLine + output + System.Environment.NewLine);
            return output;
        }

        public XdsDocumentRenderer()
        {
            hQfTc7lcfvsyuavP7bJ.pbRDVGlqMa2H6ubVKsc.lMPlgXofUt();
        }

        static XdsDocumentRenderer()
        {
            hQfTc7lcfvsyuavP7bJ.pbRDVGlqMa2H6ubVKsc.lMPlgXofUt();
            // Because the static constructor runs before any instance exists, Log is set before
            // RenderDocument can use it.
            Log = log4net.LogManager.GetLogger(typeof(XdsDocumentRenderer));
        }
    }
}
