/*
 * Collects the HTTP response headers of each reply and prints every outgoing request to the
 * console. Adding an instance as an endpoint behavior registers that same instance as a client
 * message inspector.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ClientInspection
{
	internal class ReplyHeaderInspector : IClientMessageInspector, IEndpointBehavior
	{
		/// <summary>
		/// Holds the headers of the latest reply only, as name/value pairs, because
		/// AfterReceiveReply clears it first.
		/// </summary>
		public List<KeyValuePair<object, object>> replyHeaders;

		public ReplyHeaderInspector()
		{
			replyHeaders = new List<KeyValuePair<object, object>>();
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			clientRuntime.MessageInspectors.Add(this);
		}

		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
			Console.WriteLine(request.ToString());
			// No correlation state is kept, so AfterReceiveReply receives null.
			return null;
		}

		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
			replyHeaders.Clear();
			foreach (KeyValuePair<string, object> property in reply.Properties)
			{
				// Only the HTTP response property carries headers, so other properties are
				// skipped. If there is none, the list stays empty.
				if (!(property.Value is HttpResponseMessageProperty))
				{
					continue;
				}
				WebHeaderCollection headers = ((HttpResponseMessageProperty)property.Value).Headers;
				foreach (string headerName in headers.AllKeys)
				{
					replyHeaders.Add(new KeyValuePair<object, object>(headerName, headers[headerName]));
				}
			}
		}
	}
}
