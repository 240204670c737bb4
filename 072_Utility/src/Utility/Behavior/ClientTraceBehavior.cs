using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Utility.Behavior
{
    /// <summary>
    /// Missing from the part (added for 127 LACN): the endpoint behaviour a WCF client adds "to see the request and
    /// the response"; it keeps the last SOAP request and reply in ClientTraceExtension.
    /// </summary>
    public class ClientTraceBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new ClientTraceExtension());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }
    }

    /// <summary>Keeps the text of the last request sent and reply received by a client using ClientTraceBehavior.</summary>
    public class ClientTraceExtension : IClientMessageInspector
    {
        public static string XmlRequest { get; private set; }
        public static string XmlResponse { get; private set; }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            MessageBuffer buffer = request.CreateBufferedCopy(int.MaxValue);
            request = buffer.CreateMessage();
            XmlRequest = buffer.CreateMessage().ToString();
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            MessageBuffer buffer = reply.CreateBufferedCopy(int.MaxValue);
            reply = buffer.CreateMessage();
            XmlResponse = buffer.CreateMessage().ToString();
        }
    }
}
