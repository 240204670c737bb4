using System;
using System.Collections.Generic;
using System.Xml;

namespace Beans.Commons
{
    /// <summary>
    /// One named value of the extended data (DataExt) of a queue row. The queue consumer holds the
    /// same class as Elvetia.Queue.Consumer.QueueParameter.
    /// </summary>
    public class QueueParameter
    {
        // Names of the parameters the plug-ins read, and the values they compare with.
        public const string CODICE_FISCALE = "CODICE_FISCALE";
        public const string CF_PAZIENTE = "CF_PAZIENTE";
        public const string ID_ESA_MW = "ID_ESA_MW";
        public const string MW_PROFESSIONISTA = "MW_PROFESSIONISTA";
        public const string PRIORITY_CODE = "PRIORITY_CODE";
        public const string RICETTA_ELETTRONICA = "RICETTA_ELETTRONICA";
        public const string TIPO_DOC = "TIPO_DOC";
        public const string TIPO_DP = "TIPO_DP";
        public const string TIPO_DP_DATA = "DATA";
        public const string TIPO_DP_CER = "CER";
        public const string MODO_INS = "MODO_INS";
        public const string MODO_INS_AUTO = "AUTO";
        public const string MODO_INS_MANUAL = "MANUAL";
        public const string XML_FILENAME = "XML_FILENAME";
        public const string XML_TYPE = "XML_TYPE";
        /// <summary>Compared with the lower-cased XML_TYPE, so it is lower case.</summary>
        public const string XML_TYPE_SATSEL = "satsel";
        public const string XML_TYPE_CDA = "cda";

        public string Name { get; set; }
        public string Value { get; set; }

        public QueueParameter(string Name, string Value)
        {
            this.Name = Name;
            this.Value = Value;
        }
    }

    /// <summary>
    /// Reads and writes the extended data of a queue row: an XML
    /// &lt;parameters&gt;&lt;parameter name="..."&gt;value&lt;/parameter&gt;...&lt;/parameters&gt;, the format of the
    /// queue consumer's QueueUtils.
    /// </summary>
    public static class QueueParameterExtensionMethods
    {
        /// <summary>
        /// The parameters of the XML by name. Null, empty or malformed XML gives an empty
        /// dictionary; on a repeated name the first wins.
        /// </summary>
        public static Dictionary<string, QueueParameter> DecodeParameters(this string Xml)
        {
            Dictionary<string, QueueParameter> parameters = new Dictionary<string, QueueParameter>();
            if (String.IsNullOrEmpty(Xml))
                return parameters;
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(Xml);
                foreach (XmlNode parameterNode in xml.SelectNodes("//parameters/parameter"))
                {
                    XmlAttribute name = parameterNode.Attributes["name"];
                    if (name != null && !parameters.ContainsKey(name.Value))
                        parameters.Add(name.Value, new QueueParameter(name.Value, parameterNode.InnerText));
                }
            }
            catch (XmlException)
            {
            }
            return parameters;
        }

        public static string EncodeParameters(this Dictionary<string, QueueParameter> Parameters)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<parameters/>");
            foreach (QueueParameter iParameter in Parameters.Values)
            {
                XmlElement parameter = xml.CreateElement("parameter");
                parameter.InnerText = iParameter.Value;
                parameter.SetAttribute("name", iParameter.Name);
                xml.DocumentElement.AppendChild(parameter);
            }
            return xml.InnerXml;
        }

        /// <summary>
        /// The value of the parameter, or an empty string when it is missing (callers trim it).
        /// </summary>
        public static string GetParameter(this Dictionary<string, QueueParameter> parameters, string name)
        {
            QueueParameter parameter;
            if (parameters != null && name != null && parameters.TryGetValue(name, out parameter))
                return parameter.Value;
            return string.Empty;
        }

        /// <summary>
        /// Sets the value of an existing parameter, otherwise adds it; returns the same dictionary.
        /// </summary>
        public static Dictionary<string, QueueParameter> AddParameter(this Dictionary<string, QueueParameter> parameters, string name, string value)
        {
            QueueParameter parameter;
            if (parameters.TryGetValue(name, out parameter))
                parameter.Value = value;
            else
                parameters.Add(name, new QueueParameter(name, value));
            return parameters;
        }
    }
}
