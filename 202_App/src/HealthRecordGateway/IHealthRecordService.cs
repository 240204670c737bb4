/*
 * Declares the operations a health-record gateway exposes to COM clients: proxy settings, password
 * change, building and inserting SAML tokens, sending SOAP messages with optional attachments,
 * FHIR search and patient-list queries. Every member takes and returns only strings, ints, bools
 * or object, which keeps all calls within types that pass through IDispatch.
 */
namespace HealthRecordGateway
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIDispatch makes COM callers bind members by name at run time instead of through a
    /// vtable, so late-bound clients such as scripts can call them.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface IHealthRecordService
    {
        string ProxyServer { get; set; }

        string ProxyUsername { get; set; }

        string ProxyPassword { get; set; }

        void UpdatePassword(string uniqueIdForLoadConfiguration, string endpoint, string userName, string oldPassword, string newPassword, string certificateThumbprint, string tokenSAML, string forcedEndpoint);

        /// <summary>
        /// subjectAgent is the only parameter with a default value, null, so C# callers may leave
        /// it out.
        /// </summary>
        string GetSamlAssertion(string uniqueIdForLoadConfiguration, string certificateThumbprint, string audience, string issuer, string nameId, string nameQualifier, string spProvidedId, string authnContextClassRef, string confirmationMethod, string subjectId, string subjectLocality, string subjectIpAddress, string subjectAgent = null);

        string InsertAuthentication(string soapMessage, string tokenSAML);

        string SendSoapMessage_2(string uniqueIdForLoadConfiguration, string endpoint, string soapAction, string soapMessage, string tokenSAML, int timeout);

        string SendSoapMessageWithAttachment_2(string uniqueIdForLoadConfiguration, string endpoint, string soapAction, string soapMessage, string tokenSAML, string attachment, bool useMtom, int timeout);

        /// <summary>
        /// attachments is typed object, so the interface itself puts no limit on what a caller
        /// passes.
        /// </summary>
        string SendSoapMessageWithAttachmentArray(string uniqueIdForLoadConfiguration, string endpoint, string soapAction, string soapMessage, string tokenSAML, object attachments, bool useMtom, int timeout);

        string FhirServiceSearch(string uniqueIdForLoadConfiguration, string service,string endpoint, object parameters, string tokenSAML, int timeout);

        /// <summary>
        /// Passing false to Obsolete means calls still compile, with only a warning.
        /// </summary>
        [Obsolete("Utilizzare SelrivoGetPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug)", false)]
        string SelrivoGetPatientList(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint);

        [Obsolete("Utilizzare SelrivoGetNewPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug)", false)]
        string SelrivoGetNewPatientList(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint);

        /// <summary>
        /// The _2 form keeps the older parameter order and adds forcedResponseForDebug at the end,
        /// so a caller moves over by adding one argument.
        /// </summary>
        string SelrivoGetPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug);

        string SelrivoGetNewPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug);
    }
}
