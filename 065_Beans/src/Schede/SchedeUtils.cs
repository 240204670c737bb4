/*
 * Converts a SchedaDiabetologica to and from an XML string with XmlSerializer, and Serialize
 * output can be passed back to Deserialize.
 */
using System.IO;
using System.Xml.Serialization;

namespace Beans.Schede
{
    public class SchedeUtils
    {
        /// <summary>
        /// Deserializza l'xml passato in input
        /// </summary>
        public static SchedaDiabetologica Deserialize(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SchedaDiabetologica));
            SchedaDiabetologica s = null;

            using (TextReader reader = new StringReader(xml))
            {
                // Malformed XML, or a root element that does not match the type, makes this throw
                // InvalidOperationException.
                s = (SchedaDiabetologica)serializer.Deserialize(reader);
            }

            return s;
        }

        public static string Serialize(SchedaDiabetologica sXml)
        {
            XmlSerializerNamespaces emptyNamepsaces = new XmlSerializerNamespaces();
            // The empty prefix and namespace stop the xsi and xsd declarations from being written
            // on the root element.
            emptyNamepsaces.Add("", "");

            XmlSerializer serializer = new XmlSerializer(typeof(SchedaDiabetologica));

            // Because the output goes to a StringWriter, the XML declaration states utf-16.
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, sXml, emptyNamepsaces);
                return writer.ToString();
            }
        }
    }
}
