/*
 * Converts a SharpDocumentalException to an XML string and back with XmlSerializer, so that the
 * error can travel as text.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace CommonLib.Exceptions
{
    public class ExceptionUtilities
    {
        public static string SerializeObject(object toSerialize)
        {
            // The serializer is built for SharpDocumentalException whatever the argument's type,
            // so the argument has to be one; XmlSerializer throws InvalidOperationException for
            // another type.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(SharpDocumentalException));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UnicodeEncoding(false, false); // no BOM in a .NET string
            settings.Indent = false;
            settings.OmitXmlDeclaration = false;

            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    // The inner using disposes and flushes the XmlWriter before
                    // textWriter.ToString reads the text, so the full XML is in place.
                    xmlSerializer.Serialize(xmlWriter, toSerialize);
                }
                return textWriter.ToString();
            }
        }

        public static SharpDocumentalException Deserialize(string xml)
        {
            // Null or empty input gives null instead of an exception.
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            XmlSerializer xs = new XmlSerializer(typeof(SharpDocumentalException));
            var settings = new XmlReaderSettings();

            using (var sr = new StringReader(xml))
            {
                using (var reader = XmlReader.Create(sr, settings))
                {
                    return (SharpDocumentalException)xs.Deserialize(reader);
                }
            }
        }
    }
}
