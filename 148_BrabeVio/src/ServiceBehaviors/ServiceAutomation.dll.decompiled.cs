/*
 * A WCF endpoint behavior that adds a new ClientMessageInspector to client endpoints; the other
 * hooks do nothing.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ServiceBehaviors
{
	internal class MessageInspectorEndpointBehavior : IEndpointBehavior
	{
		public void AddBindingParameters(ServiceEndpoint e, BindingParameterCollection o)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint e, ClientRuntime o)
		{
			// Each call appends a fresh instance, so applying the behavior twice adds two
			// inspectors.
			o.MessageInspectors.Add(new ClientMessageInspector());
		}

		public void ApplyDispatchBehavior(ServiceEndpoint e, EndpointDispatcher o)
		{
		}

		public void Validate(ServiceEndpoint e)
		{
		}
	}
}
