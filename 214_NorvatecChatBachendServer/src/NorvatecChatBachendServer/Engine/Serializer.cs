using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace NorvatecChatBachendServer.Engine
{
    /// <summary>
    /// Utility class to serialize and deserialize to/from XML.
    /// </summary>
    /// <typeparam name="T">The type of object to be serialized and deserialized.</typeparam>
    public class Serializer<T>
    {
        /// <summary>
        /// Method that serializes an object to an XML string.
        /// </summary>
        /// <param name="obj">The object to serialize.</param>
        /// <returns>A string containing the XML.</returns>
        public static string Serialize(T obj)
        {
            var serializer = new XmlSerializer(typeof(T));
            var writer = new StringWriter();
            serializer.Serialize(writer, obj);

            return writer.ToString();
        }

        /// <summary>
        /// Method to deserialize an XML string to an object.
        /// </summary>
        /// <param name="xml">The XML string.</param>
        /// <returns>The deserialized object.</returns>
        /// <exception cref="System.Runtime.Serialization.SerializationException" />
        public static T Deserialize(string xml)
        {
            var serializer = new XmlSerializer(typeof(T));

            // Checks that the root element matches what T expects before deserializing. With a
            // null resolver, no external resources are fetched during this check.
            if (serializer.CanDeserialize(new XmlTextReader(new StringReader(xml)) { XmlResolver = null }))
            {
                return (T)serializer.Deserialize(new StringReader(xml));
            }
            else
            {
                // Thrown when the root element does not match T. Callers get this instead of an
                // XmlSerializer error.
                throw new SerializationException();
            }          
        }
    }
}
