using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Utility
{
    /// <summary>
    /// Formatter of ISerializable objects to XML and back (QueueEntry.SERIALIZE, QueueRow.SERIALIZE):
    /// the root element is named after the type, one child per SerializationInfo entry with its type
    /// name; a null value is written with nil="true".
    /// </summary>
    public class XmlFormatter : IFormatter
    {
        private readonly Type _type;

        public XmlFormatter(Type type)
        {
            _type = type;
            Context = new StreamingContext(StreamingContextStates.All);
        }

        public SerializationBinder Binder { get; set; }
        public StreamingContext Context { get; set; }
        public ISurrogateSelector SurrogateSelector { get; set; }

        public void Serialize(Stream serializationStream, object graph)
        {
            var serializable = graph as ISerializable;
            if (serializable == null)
                throw new SerializationException(_type.FullName + " non implementa ISerializable");
            var info = new SerializationInfo(_type, new FormatterConverter());
            serializable.GetObjectData(info, Context);
            using (var writer = XmlWriter.Create(serializationStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = false }))
            {
                writer.WriteStartElement(_type.Name);
                foreach (SerializationEntry entry in info)
                {
                    writer.WriteStartElement(entry.Name);
                    writer.WriteAttributeString("type", entry.ObjectType.FullName);
                    if (entry.Value == null)
                        writer.WriteAttributeString("nil", "true");
                    else if (entry.Value is byte[])
                        writer.WriteString(Convert.ToBase64String((byte[])entry.Value));
                    else if (entry.Value is DateTime)
                        writer.WriteString(XmlConvert.ToString((DateTime)entry.Value, XmlDateTimeSerializationMode.RoundtripKind));
                    else
                        writer.WriteString(Convert.ToString(entry.Value, CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        public object Deserialize(Stream serializationStream)
        {
            var xml = new XmlDocument { XmlResolver = null };
            xml.Load(serializationStream);
            var info = new SerializationInfo(_type, new FormatterConverter());
            foreach (XmlNode node in xml.DocumentElement.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                var element = (XmlElement)node;
                var type = Type.GetType(element.GetAttribute("type")) ?? typeof(string);
                if (element.GetAttribute("nil") == "true")
                    info.AddValue(element.Name, null, type);
                else if (type == typeof(byte[]))
                    info.AddValue(element.Name, Convert.FromBase64String(element.InnerText));
                else if (type == typeof(DateTime))
                    info.AddValue(element.Name, XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.RoundtripKind));
                else
                    info.AddValue(element.Name, Convert.ChangeType(element.InnerText, type, CultureInfo.InvariantCulture), type);
            }
            return Activator.CreateInstance(_type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null, new object[] { info, Context }, null);
        }
    }
}
