/*
 * Copies the text of each outgoing WCF client request and incoming reply into two static strings
 * shared by the whole process, overwritten on every exchange, so the latest pair can be read
 * afterwards.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace Calsavio.FSE
{
    class TraceClientMessageInspector : IClientMessageInspector
    {
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            MessageInspector.xmlResponse = reply.ToString();
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            MessageInspector.xmlRequest = request.ToString();
            // Returning null passes no correlation state to AfterReceiveReply.
            return null;
        }
    }

    public static class MessageInspector
    {
        public static string xmlRequest = string.Empty;
        public static string xmlResponse = string.Empty;
    }
}
