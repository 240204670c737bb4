/*
 * Records the text of each outgoing WCF client request and each incoming reply in static fields of
 * PridaLix.MessageInspector, and every call overwrites the previous value.
 */
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace ServiceLogging
{
    internal class ServiceMessageInspector : System.ServiceModel.Dispatcher.IClientMessageInspector
    {
        #region IClientMessageInspector Members

        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {
            PridaLix.MessageInspector.xmlResponse = reply.ToString();
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel)
        {
            PridaLix.MessageInspector.xmlRequest = request.ToString();

            // Returning null means AfterReceiveReply gets null as correlationState.
            return null;
        }

        #endregion

    }
}
