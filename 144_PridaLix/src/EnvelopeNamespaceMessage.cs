// Outgoing message that EnvelopeNamespaceMessageFormatter wraps around the serialized request so
// the SOAP envelope declares the given namespaces (prefix:uri pairs, or plain uris as ns0, ns1...).
// Missing from the repo; written from the formatter that creates it.
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace PridaLix
{
    public class EnvelopeNamespaceMessage : Message
    {
        private readonly Message message;

        public EnvelopeNamespaceMessage(Message message)
        {
            this.message = message;
        }

        public string[] EnvelopeNamespaces { get; set; }

        public override MessageHeaders Headers => message.Headers;

        public override MessageProperties Properties => message.Properties;

        public override MessageVersion Version => message.Version;

        protected override void OnWriteStartEnvelope(XmlDictionaryWriter writer)
        {
            writer.WriteStartElement("s", "Envelope", Version.Envelope == EnvelopeVersion.Soap12
                ? "http://www.w3.org/2003/05/soap-envelope" : "http://schemas.xmlsoap.org/soap/envelope/");
            if (EnvelopeNamespaces == null)
                return;
            for (int i = 0; i < EnvelopeNamespaces.Length; i++)
            {
                string entry = EnvelopeNamespaces[i];
                int colon = entry.IndexOf(':');
                bool prefixed = colon > 0 && !entry.StartsWith("http");
                writer.WriteAttributeString("xmlns", prefixed ? entry.Substring(0, colon) : "ns" + i, null, prefixed ? entry.Substring(colon + 1) : entry);
            }
        }

        protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
        {
            message.WriteBodyContents(writer);
        }
    }
}
