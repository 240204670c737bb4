using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using Beans.Commons;
using log4net;

namespace Elvetia.Queue.Consumer
{
    public class QueueUtils
    {
        /// <summary>
        /// Decodifica i parametri contenuti del server message in un dictionary
        /// ad accesso veloce
        /// </summary>
        /// <param name="Xml"></param>
        /// <returns></returns>
        public static Dictionary<string, QueueParameter> DecodeParameters(string Xml)
        {
            Dictionary<string, QueueParameter> parameters = new Dictionary<string, QueueParameter>();

            try
            {
                if (!String.IsNullOrEmpty(Xml))
                {
                    XmlDocument xml = new XmlDocument();
                    // No resolver is set, so external entities and DTDs referenced by the message
                    // are not fetched while loading.
                    xml.XmlResolver = null;
                    xml.LoadXml(Xml);
                    XmlNodeList parametersNode = null;

                    try
                    {
                        // The path matches parameter elements under a parameters element at any
                        // depth, not only at the root.
                        parametersNode = xml.SelectNodes("//parameters/parameter");
                    }
                    catch (Exception)
                    {
                        return parameters;
                    }

                    QueueParameter parameter;
                    foreach (XmlNode parameterNode in parametersNode)
                    {
                        // On duplicate names the first occurrence wins; later ones are ignored. A
                        // parameter without a name attribute throws a NullReferenceException,
                        // which the XmlException handler does not catch.
                        if (!parameters.ContainsKey(parameterNode.Attributes["name"].Value))
                        {
                            parameter = new QueueParameter(parameterNode.Attributes["name"].Value, parameterNode.InnerText);
                            parameters.Add(parameter.Name, parameter);
                        }
                    }
                }
            }
            catch (XmlException)
            {
            }

            return parameters;
        }

        public static string EncodeParameters(List<QueueParameter> Parameters)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<parameters/>");
            XmlElement parameter;
            XmlAttribute attribute;
            foreach (QueueParameter iParameter in Parameters)
            {
                parameter = xml.CreateElement("parameter");
                parameter.InnerText = iParameter.Value;
                attribute = xml.CreateAttribute("name");
                attribute.Value = iParameter.Name;
                parameter.Attributes.Append(attribute);
                xml.DocumentElement.AppendChild(parameter);
            }

            return xml.InnerXml;
        }

        /// <summary>
        /// Same output as the list overload; the element name comes from the parameter's Name, not
        /// from the dictionary key.
        /// </summary>
        public static string EncodeParameters(Dictionary<string, QueueParameter> Parameters)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<parameters/>");
            XmlElement parameter;
            XmlAttribute attribute;
            foreach (KeyValuePair<string, QueueParameter> iParameter in Parameters)
            {
                parameter = xml.CreateElement("parameter");
                parameter.InnerText = iParameter.Value.Value;
                attribute = xml.CreateAttribute("name");
                attribute.Value = iParameter.Value.Name;
                parameter.Attributes.Append(attribute);
                xml.DocumentElement.AppendChild(parameter);
            }

            return xml.InnerXml;
        }

        /// <summary>
        /// A missing parameter yields an empty string, so callers cannot tell absent from empty.
        /// </summary>
        public static string GetParametro(Dictionary<string, QueueParameter> parametri, string nomeParametro)
        {
            QueueParameter parametro = null;
            if (parametri.TryGetValue(nomeParametro, out parametro))
            {
                return parametro.Value;
            }

            return ("");
        }

        /// <summary>
        /// Overwrites the value of an existing parameter in place, otherwise adds a new one keyed
        /// by parameterName.
        /// </summary>
        public static void AddParameter(Dictionary<string, QueueParameter> parameters, string parameterName, string parameterValue)
        {
            QueueParameter parameter = null;
            if (parameters.TryGetValue(parameterName, out parameter))
            {
                parameter.Value = parameterValue;
                return;
            }

            parameters.Add(parameterName, new QueueParameter(parameterName, parameterValue));
        }
    }

    // Left out of the build: an older, smaller repeat of Eu.Teltaza.MilleCommons.Beans.NotifyType,
    // which BaseQueuePlugin and MainQueuePlugin import and the plug-ins use beside this namespace.
#if QUEUEUTILS_NOTIFYTYPE
    public enum NotifyType
    {
        Info,
        Error
    }
#endif
}
