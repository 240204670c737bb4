/*
 * Turns an HL7 schedule message, written as XML, into an SQR_S25_SCHEDULE. Header fields come from
 * the root's first child when its name contains MSH. Each child named like xml-fragment becomes a
 * resource, and each of its AIL children adds one service and one location. Values are read by
 * walking slash-separated token paths, where each step matches a child by substring of its name.
 * The remaining static helpers build namespace-agnostic XPath queries, or cut a segment out of raw
 * text by tokens or by a MSGTYPE attribute test.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using HL7Parser.Data;

namespace HL7Parser
{
    #region DATI Schedulazione
    public class SQR_S25_SCHEDULE
    {
        public SQR_S25_HEADER Header;
        public List<SQR_S25_RESOURCES> RESOURCES;

        public SQR_S25_SCHEDULE()
        {
            Header = new SQR_S25_HEADER();
            RESOURCES = new List<SQR_S25_RESOURCES>();
        }

        /// <summary>
        /// Método Estatico de deserializazione del messaggio HL7
        /// </summary>
        /// <param name="Xmlhl7">Stringa di dati da des-serializzare</param>
        /// <returns>Oggetto <c>HL7Parser.SQR_S25_SCHEDULE</c></returns>
        public static SQR_S25_SCHEDULE Deserialize(string Xmlhl7)
        {
            string file = Xmlhl7;
            SQR_S25_SCHEDULE HL7 = new SQR_S25_SCHEDULE();
            try
            {
                XmlDocument doc = new XmlDocument();
                // Malformed input makes LoadXml throw, and the outer catch passes that on, so the
                // caller never gets a partly filled schedule.
                doc.LoadXml(file);

                // Only the first child of the document's root element is checked; if it is not an
                // MSH element the header stays at its defaults and resource parsing still runs.
                if (doc.DocumentElement.ChildNodes.Count > 0 && doc.DocumentElement.ChildNodes[0].Name.Contains("MSH"))
                {
                    //MSH container
                    XmlNode MSH = doc.DocumentElement.ChildNodes[0];
                    // For "MSH.9/MSG.2" the walk takes MSH's first child whose name contains
                    // "MSH.9", then that node's first child containing "MSG.2", and returns its
                    // text; any missing step gives an empty string.
                    HL7.Header.IdPlacerAppointment = GetHL7_TokenValue(MSH, "MSH.9/MSG.2");  //Id_messaggio
                    HL7.Header.IdFillerAppointment = GetHL7_TokenValue(MSH, "MSH.9/MSG.3");  //Id_messaggio risposta
                    HL7.Header.Nre = GetHL7_TokenValue(MSH, "MSH.9/MSG.2");  //Nre
                    HL7.Header.AssigningAuthority = GetHL7_TokenValue(MSH, "MSH.9/MSG.3");  //Nre
                    HL7.Header.DisponibilitaCodice = GetHL7_TokenValue(MSH, "MSH.14");//Codice dell'Azione

                    //Header - Unita Funzionale
                    StringBuilder final = new StringBuilder();
                    // Each token is wrapped in parentheses on its own line, so an absent token
                    // still adds a "()" line and the result is never empty.
                    final.AppendLine("(" + GetHL7_TokenValue(MSH, "MSH.9/MSG.2") + ")");
                    final.AppendLine("(" + GetHL7_TokenValue(MSH, "MSH.9/MSG.1") + ")");
                    final.AppendLine("(" + GetHL7_TokenValue(MSH, "MSH._10") + ")");
                    HL7.Header.ReceivingFacility = final.ToString();  //Unità funzionale

                    //Header - Descrizione del messaggio
                    HL7.Header.DisponibilitaDescrizione = GetHL7_TokenValue(MSH, "MSH._14");//Codice dell'Azione
                    HL7.Header.RiferimentoTelefonico = GetHL7_TokenValue(MSH, "MSH._13"); //Riferimento telefonico
                }

                // Resources are gathered from the children of the root element, whether or
                // not the MSH header was found.
                foreach (XmlNode nd in doc.DocumentElement.ChildNodes)
                {
                    if (nd.Name.Contains("xml-fragment"))  //Risorse
                    {
                        SQR_S25_RESOURCES risorsa = new SQR_S25_RESOURCES();
                        risorsa.ID = GetHL7_TokenValue(nd, "SCH.1");  //ID
                        risorsa.codiceProposta = GetHL7_TokenValue(nd, "SCH.3");  //Proposta Codice

                        foreach (XmlNode font in nd.ChildNodes)
                        {
                            // AIP children are skipped; among the others, only names containing
                            // AIL produce entries.
                            if (!font.Name.Contains("AIP"))  //Doctors esclusi
                            {
                                #region Servizi (AIL)

                                if (font.Name.Contains("AIL"))  //Servizi;
                                {
                                    SQR_S25_SERVICE s = new SQR_S25_SERVICE();
                                    // If AIL.3's first child is an element rather than text, the
                                    // token value is null and the ID falls back to the whole
                                    // InnerText of AIL.3. A missing AIL.3 gives an empty ID
                                    // instead.
                                    s.ID = GetHL7_TokenValue(font, "AIL.3") ?? GetHL7_TokenNode(font, "AIL.3").InnerText; //ID della Prestazione
                                    s.PRESTAZIONE_CODICE = GetHL7_TokenValue(font, "AIL.3/TQ3.4/CE.1");
                                    s.PRESTAZIONE_DESCRIZIONE = GetHL7_TokenValue(font, "AIL.3/TQ3.4/CE.2");
                                    s.CVPcode = GetHL7_TokenValue(font, "AIL.3/TQ3.5/CE.1");
                                    s.CVPdescription = GetHL7_TokenValue(font, "AIL.3/TQ3.5/CE.2");

                                    // The value is read as fixed-width digits: characters 0-3 are
                                    // the year, 4-5 the month, 6-7 the day, 8-9 the hour and 10-11
                                    // the minute. Seconds are zero, and anything past position 12
                                    // is ignored.
                                    string tmp = GetHL7_TokenValue(font, "AIL.10");  //Data appuntamento: 'yyyyMMddHhmm
                                    try
                                    {
                                        int year = Convert.ToInt32(tmp.Substring(0, 4));
                                        int month = Convert.ToInt32(tmp.Substring(4, 2));
                                        int day = Convert.ToInt32(tmp.Substring(6, 2));
                                        int hour = Convert.ToInt32(tmp.Substring(8, 2));
                                        int min = Convert.ToInt32(tmp.Substring(10, 2));
                                        s.PRESTAZIONE_DATA = new DateTime(year, month, day, hour, min, 0);
                                    }
                                    catch (Exception)
                                    {
                                        // Null, short, non-numeric or out-of-range text all end
                                        // here, and the date is left at DateTime's default value.
                                        s.PRESTAZIONE_DATA = new DateTime();
                                    }

                                    risorsa.SERVICES.Add(s.ID, s);
                                }
                                #endregion

                                #region Luogo di Erogazione (AIL)

                                // The same AIL node is read again to record where the service is
                                // delivered, so its service and location share one ID key.
                                if (font.Name.Contains("AIL"))  //Luogo di Erogazione
                                {
                                    SQR_S25_LOCATION_RESOURCE lr = new SQR_S25_LOCATION_RESOURCE();
                                    lr.ID = GetHL7_TokenValue(font, "AIL.3") ?? GetHL7_TokenNode(font, "AIL.3").InnerText;  //ID della Prestazione
                                    lr.PRESIDIO_ID = GetHL7_TokenValue(font, "AIL.3.2");  //ID del Presidio
                                    lr.OID_STRUTTURE = GetHL7_TokenValue(font, "AIL.3.9");  //ID del Presidio
                                    lr.PRESIDIO_DESCRIZIONE = GetHL7_TokenValue(font, "AIL.3.2"); //Descrizione del Presidio
                                    risorsa.LOCATIONS.Add(lr.ID, lr);
                                }

                                #endregion
                            }
                        }

                        HL7.RESOURCES.Add(risorsa);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return HL7;
        }

        /// <summary>
        /// Builds a local-name XPath from the slash path and returns the first match's InnerText;
        /// an empty path returns an empty string without running a query.
        /// </summary>
        private static string GetPatientID(XmlDocument doc, string xquery_path)
        {
            string res = string.Empty;
            string tmp = Get_SimpleMessageXPath(xquery_path);
            if (string.IsNullOrEmpty(tmp) == false)
            {
                res = Get_SimpleMessageValueFromXPath(doc, tmp);
            }

            return res;
        }

        /// <summary>
        /// Walks a deep copy, so the caller's document is never touched. Once a step finds nothing,
        /// later steps get null and stay null, which gives an empty string. If the found node's
        /// first child is an element, the result is null, because only text nodes carry a Value.
        /// </summary>
        public static string GetHL7_TokenValue(XmlNode node, string path)
        {
            string val = string.Empty;

            char[] separator = { '/' };
            string[] parts = path.Split(separator, StringSplitOptions.RemoveEmptyEntries);

            XmlNode result = node.Clone();

            for (int i = 0; i < parts.Length; i++)
            {
                result = GetHL7_TokenNode(result, parts[i]);
            }
            if (result != null && result.HasChildNodes)
            {
                val = result.FirstChild.Value;
            }
            return val;
        }
        /// <summary>
        /// The match is by substring, not exact name, so "AIL.3" also matches a child such as
        /// "AIL.3.2" if that one comes first. A null node or a node with no children gives null.
        /// </summary>
        private static XmlNode GetHL7_TokenNode(XmlNode node, string path)
        {
            XmlNode res = null;
            if (node != null && node.ChildNodes.Count > 0)
            {
                for (int i = 0; i <= node.ChildNodes.Count - 1; i++)
                {
                    if (node.ChildNodes[i].Name.Contains(path))
                    {
                        res = node.ChildNodes[i];
                        break;
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Scans only the document's top-level children, such as the declaration and the root
        /// element, not descendants; names are matched by substring.
        /// </summary>
        public static XmlNode FindNodeByName(XmlDocument xDoc, string name)
        {
            XmlNode res = null;
            if (xDoc != null && xDoc.ChildNodes.Count > 0)
            {
                for (int i = 0; i <= xDoc.ChildNodes.Count - 1; i++)
                {
                    if (xDoc.ChildNodes[i].Name.Contains(name))
                    {
                        res = xDoc.ChildNodes[i];
                        break;
                    }
                }
            }
            return res;
        }
        #region "public methods"

        private static string Get_SimpleMessageXPath(string xpath)
        {
            char[] separator = { '/' };
            string[] ss = xpath.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            string res = string.Empty;
            if (ss.Length >= 1)
            {
                res = Add_SimpleMessageTag(ss[0], true);
            }

            if (ss.Length >= 2)
            {
                for (int i = 1; i < ss.Length; i++)
                {
                    res += Add_SimpleMessageTag(ss[i]);
                }
            }
            return res;
        }

        private static string Add_SimpleMessageTag(string tag_name, bool main = false)
        {
            string res;
            if (!main)
            {
                res = "/*[local-name()='" + tag_name + "']";
            }
            else
            {
                res = "//*[local-name()='" + tag_name + "']";
            }
            return res;
        }

        /// <summary>
        /// Returns the text from the first start_token through the end of the next end_token. For
        /// "x&lt;A&gt;1&lt;/A&gt;y" with "&lt;A&gt;" and "&lt;/A&gt;": start 1, end 5, length
        /// 5-1+4=8, which gives "&lt;A&gt;1&lt;/A&gt;". If either token is missing, the result is
        /// an empty string.
        /// </summary>
        public static string GetHL7_SEGMENT(string xml_response, string start_token, string end_token)
        {
            string result = string.Empty;

            if (string.IsNullOrEmpty(xml_response))
            {
                return string.Empty;
            }

            int end_index = -1;
            int start_index = xml_response.IndexOf(start_token);
            if (start_index >= 0)
            {
                end_index = xml_response.IndexOf(end_token, start_index + 1);
                if (end_index > start_index)
                {
                    xml_response = xml_response.Substring(start_index, end_index - start_index + end_token.Length);
                    return xml_response;
                }
            }
            else
            {
                return string.Empty;
            }
            return string.Empty;
        }

        public static string GetHL7_SEGMENT(string xml_response, string start_token, bool removeBrackets = true)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(xml_response))
            {
                return string.Empty;
            }

            //sostituisco il messagetype che abbiamo sempre con x'*'
            string str_xPath = "//MSGTYPE[@type=*]";
            str_xPath = str_xPath.Replace("type=*", start_token);

            XmlDocument doc = new XmlDocument();

            //tolgo parentesi a inizio\fine
            if (removeBrackets)
            {
                // One character is dropped from each end before parsing. Input shorter than two
                // characters makes Substring throw, and malformed XML makes LoadXml throw; both
                // exceptions reach the caller.
                doc.LoadXml(xml_response.Substring(1, xml_response.Length - 2));
            }
            else
            {
                doc.LoadXml(xml_response);
            }

            XmlNode node = doc.DocumentElement.SelectSingleNode(str_xPath);
            if (node != null)
            {
                result = node.OuterXml;
            }

            return result;
        }

        private static string Get_SimpleMessageValueFromXPath(XmlDocument doc, string xml_path)
        {
            XmlNode node = doc.DocumentElement.SelectSingleNode(xml_path);
            if (node != null)
            {
                return node.InnerText;
            }

            return string.Empty;
        }


        #endregion
    }
    #endregion
}
