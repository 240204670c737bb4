/*
 * Adapts WCF client messaging in two ways. EnvelopeNamespaceMessageFormatter wraps another client
 * formatter. It passes each outgoing request message to an EnvelopeNamespaceMessage along with its
 * EnvelopeNamespaces list, and it hands replies back unchanged. MySAMLEndpointBehavior, once
 * applied to an endpoint, adds a new MySAMLMessageInspector to that endpoint's client runtime.
 * myMessageInspectorParams keeps request and response values in static fields that every caller
 * shares.
 */
using PridaLix.ServiceConnector;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace PridaLix
{
    /// <summary>
    /// A decorator: serialization and deserialization are done by the wrapped formatter, and this
    /// class only changes the Message object that comes out of SerializeRequest.
    /// </summary>
    public class EnvelopeNamespaceMessageFormatter : IClientMessageFormatter
    {
        private readonly IClientMessageFormatter formatter;
        /// <summary>
        /// Each request message is given this same array reference, not a copy, so any later change
        /// to the array's items is visible through messages already built.
        /// </summary>
        public string[] EnvelopeNamespaces { get; set; }

        public EnvelopeNamespaceMessageFormatter(IClientMessageFormatter formatter)
        {
            this.formatter = formatter;
        }

        public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
        {
            // The inner formatter builds the message first; the wrapper is then created around it
            // and given the namespace list in its object initializer.
            return new EnvelopeNamespaceMessage(this.formatter.SerializeRequest(messageVersion, parameters))
            {
                EnvelopeNamespaces = this.EnvelopeNamespaces
            };
        }

        public object DeserializeReply(Message message, object[] parameters)
        {
            // Replies take no part in the namespace handling and are decoded by the inner
            // formatter exactly as they arrive.
            return this.formatter.DeserializeReply(message, parameters);
        }
    }

    /// <summary>
    /// It contains the parameters of the myMessageInspector
    /// </summary>
    public static class myMessageInspectorParams
    {
        /// <summary>
        /// Static fields are shared by every caller in the application domain. A value stays in
        /// place until some code overwrites it, so the value read may be one written for an earlier
        /// request.
        /// </summary>
        public static enResourceAction actionID;
        public static string xmlRequest = string.Empty;
        public static string xmlResponse = string.Empty;
        public static string action = string.Empty;
        public static string resourceId = string.Empty;
        public static string operatorID = string.Empty;
        public static string organizationID = string.Empty;
        public static string patientConsent = string.Empty;
        public static string documentBlind = string.Empty;
        public static string documentLOINC = string.Empty;
        public static string purposeOfUse = string.Empty;
        public static string typeOfCare = string.Empty;
        public static string permission = string.Empty;
    }
    /// <summary>
    /// Only the client side is used; the binding, dispatch and validation hooks are left empty.
    /// </summary>
    internal class MySAMLEndpointBehavior : IEndpointBehavior
    {
        #region IEndpointBehavior Members
        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // Every ApplyClientBehavior call registers a new inspector instance, so each client
            // runtime gets its own.
            behavior.MessageInspectors.Add(new MySAMLMessageInspector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
        }
        #endregion
    }
}
