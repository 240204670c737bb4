/*
 * Holds process-wide static state: the IDP window's connection parameters and the last request and
 * response XML. Also provides a WCF endpoint behavior that attaches a MySAMLMessageInspector to a
 * client endpoint. Because the fields are static, every caller and every endpoint in the process
 * shares one set of values.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml.Serialization;

namespace PridaLix.ServiceConnector
{
    /// <summary>
    /// Parametri di connessione della finestra IDP
    /// </summary>
    public static class myMessageInspectorParams
    {

        /// <summary>
        /// These fields are shared by all threads and calls, so a value written by one call is what
        /// every later reader sees.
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
    }

    class MySAMLEndpointBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // Only the client side is configured, since the other IEndpointBehavior members are
            // empty. The inspector is therefore added only to clients that use this endpoint.
            behavior.MessageInspectors.Add(new MySAMLMessageInspector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
        }
    }
}
