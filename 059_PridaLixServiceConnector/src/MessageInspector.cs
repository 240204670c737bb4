// Buffers of the last SOAP exchange, filled by the client message inspectors and read by the
// ServiceConnector calls that log or re-parse the raw reply (kin of 144's PridaLix.MessageInspector).
namespace PridaLix.ServiceConnector
{
    public static class MessageInspector
    {
        public static string xmlRequest = string.Empty;
        public static string xmlResponse = string.Empty;
    }
}
