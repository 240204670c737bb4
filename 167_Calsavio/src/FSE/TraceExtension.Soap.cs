using System;
using System.IO;
using System.Web.Services.Protocols;
using System.Xml;

namespace TraceExtension
{
    /// <summary>
    /// Missing from the part: the SOAP extension that keeps the last request and answer of the Cohesion web-service
    /// proxy (Calsavio.FSE.Security reads them to log the exchange and to find the error text). Applied to the proxy's
    /// methods by TraceExtensionAttribute.
    /// </summary>
    public class TraceExtension : SoapExtension
    {
        public static XmlDocument XmlRequest { get; private set; }
        public static XmlDocument XmlResponse { get; private set; }

        private Stream wireStream;
        private Stream appStream;

        public override Stream ChainStream(Stream stream)
        {
            wireStream = stream;
            appStream = new MemoryStream();
            return appStream;
        }

        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute) { return null; }

        public override object GetInitializer(Type serviceType) { return null; }

        public override void Initialize(object initializer) { }

        public override void ProcessMessage(SoapMessage message)
        {
            switch (message.Stage)
            {
                case SoapMessageStage.AfterSerialize:
                    appStream.Position = 0;
                    XmlRequest = Load(appStream);
                    appStream.Position = 0;
                    appStream.CopyTo(wireStream);
                    break;
                case SoapMessageStage.BeforeDeserialize:
                    XmlResponse = null;
                    wireStream.CopyTo(appStream);
                    appStream.Position = 0;
                    XmlResponse = Load(appStream);
                    appStream.Position = 0;
                    break;
            }
        }

        private static XmlDocument Load(Stream stream)
        {
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.Load(new StreamReader(stream, System.Text.Encoding.UTF8, true, 4096, true));
            }
            catch (XmlException)
            {
                return null;
            }
            return doc;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class TraceExtensionAttribute : SoapExtensionAttribute
    {
        public override Type ExtensionType { get { return typeof(TraceExtension); } }

        public override int Priority { get; set; }
    }
}
