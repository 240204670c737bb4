/*
 * A WCF endpoint behaviour that only acts on the client side: ApplyClientBehavior adds a new
 * SamlMessageInspector to the client runtime, so that inspector sees the requests and replies on
 * that endpoint.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
namespace CyriVan
{
    // Attach endpoint behaviour to client
    class InspectorEndpointBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint c, System.ServiceModel.Channels.BindingParameterCollection e)
        {
            
        }

        public void ApplyClientBehavior(ServiceEndpoint c, ClientRuntime e)
        {
            // Register the message inspector on the client runtime
            e.MessageInspectors.Add(new SamlMessageInspector());
        }

        /// <summary>
        /// Left empty, so attaching this behaviour to a service-side endpoint changes nothing.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceEndpoint c, EndpointDispatcher e)
        {
            
        }

        public void Validate(ServiceEndpoint c)
        {
            
        }
    }
}
