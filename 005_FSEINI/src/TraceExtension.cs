// Placeholder for 001_QuavoLio's TraceExtension (SOAP request/response capture), which lives in
// 001's QuavoLio.cs together with classes of that assembly and has no project yet: only the two
// captures Core reads. Nothing registers a capture here, so they stay null and Core skips its
// extra trace logging. Once 001 builds, reference it and leave this file out.
using System.Xml;

namespace TraceExtension
{
    public class TraceExtension
    {
        public static XmlDocument XmlRequest { get; private set; }

        public static XmlDocument XmlResponse { get; private set; }

        public static void ClearAll()
        {
            XmlRequest = null;
            XmlResponse = null;
        }
    }
}
