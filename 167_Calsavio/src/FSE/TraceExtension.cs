using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Calsavio.FSE
{
    /// <summary>  
    /// Trace behavior class.  
    /// </summary>  
    class TraceClientEndpointBehavior : IEndpointBehavior
    {
        #region IEndpointBehavior Members  
        /// <summary>  
        /// Add the bindings parameters.  
        /// </summary>  
        /// <param name="endpoint">Endpoint to configure.</param>  
        /// <param name="bindingParameters">Add bindings parameters.</param>  
        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>  
        /// Apply the client behavior.  
        /// </summary>  
        /// <param name="endpoint">Endpoint to configure.</param>  
        /// <param name="clientRuntime">Client runtime.</param>  
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Attaching the inspector here makes every call through this endpoint record its
            // request and reply in MessageInspector.
            clientRuntime.MessageInspectors.Add(new TraceClientMessageInspector());
        }

        /// <summary>  
        /// Apply the dispatch behavior.  
        /// </summary>  
        /// <param name="endpoint">Endpoint to configure.</param>  
        /// <param name="endpointDispatcher">Endpoint dispatcher.</param>  
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        /// <summary>  
        /// Validates the endpoint.  
        /// </summary>  
        /// <param name="endpoint">Endpoint to validate.</param>  
        public void Validate(ServiceEndpoint endpoint)
        {
        }
        #endregion
    }

    /// <summary>
    /// Behavior that attaches FaultMessageInspector to a client endpoint. It only adds the
    /// inspector; the other members have no effect.
    /// </summary>
    internal class FaultClientEndpointBehavior : IEndpointBehavior
    {
        public void Validate(ServiceEndpoint endpoint)
        { }

        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // One inspector is added per endpoint the behavior is applied to. Applying it twice
            // adds two inspectors.
            clientRuntime.MessageInspectors.Add(new FaultMessageInspector());
        }
    }
}
