using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Extension forms of the MilleUtils transforms, and XML (de)serialization of the beans that
    /// the gateways log and hand on. Written from its callers.
    /// </summary>
    public static partial class MilleUtilsExtensionMethods
    {
        public static string TransformXml(this string xml, Type xslType, XmlResolver resolver)
        {
            return MilleUtils.TransformXml(xml, xslType, resolver);
        }

        public static string TransformXml(this string xml, string xsl, XmlResolver resolver)
        {
            return MilleUtils.TransformXml(xml, xsl, resolver);
        }

        /// <summary>
        /// The object as indented XML (XmlSerializer).
        /// </summary>
        public static string Serialize<T>(this T value)
        {
            XmlSerializer serializer = new XmlSerializer(value.GetType());
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
            {
                serializer.Serialize(writer, value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The document as indented XML text (for the log).
        /// </summary>
        public static string ToIndentedXml(this XmlDocument doc)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
            {
                doc.Save(writer);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads back an object written by Serialize.
        /// </summary>
        public static T Deserialize<T>(this string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
