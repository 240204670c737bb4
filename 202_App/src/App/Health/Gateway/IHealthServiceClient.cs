/*
 * Declares the COM-visible client contract for SOAP and FHIR calls: it obtains SAML assertion
 * strings, inserts an assertion into a SOAP message, and sends SOAP requests (with or without
 * attachments) and FHIR searches. Each send or search method takes an assertion string and an int
 * timeout.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Policy;

namespace App.Health.Gateway
{
    /// <summary>
    /// Because the interface is IDispatch-only, late-bound COM callers resolve members by name at
    /// runtime, so renaming a member or changing a signature breaks them without a compile error.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface IHealthServiceClient
    {
        /// <summary>
        /// The proxy settings are read/write properties so COM callers can assign them between
        /// calls.
        /// </summary>
        string ProxyServer { get; set; }

        string ProxyUsername { get; set; }

        string ProxyPassword { get; set; }

        void UpdatePassword(string projectId, string userId, string oldPassword, string newPassword, string value4, string value5, string value6, string value7);

        /// <summary>
        /// value12 defaults to null, so callers may omit the last argument.
        /// </summary>
        string GetSamlAssertion(string projectId, string userId, string value2, string value3, string value4, string value5, string value6, string value7, string value8, string value9, string value10, string value11, string value12 = null);

        string InsertAuthentication(string soapMessage, string samlAssertion);

        string SendSoapMessage_2(string projectId, string endpoint, string soapAction, string soapMessage, string samlAssertion, int timeout);

        string SendSoapMessageWithAttachment_2(string projectId, string endpoint, string soapAction, string soapMessage, string samlAssertion, string attachment, bool useMtom, int timeout);

        /// <summary>
        /// attachments is typed as object so COM callers can pass a variant array.
        /// </summary>
        string SendSoapMessageWithAttachmentArray(string projectId, string endpoint, string soapAction, string soapMessage, string samlAssertion, object attachments, bool useMtom, int timeout);

        string FhirServiceSearch(string projectId, string resourceType, string query, object parameters, string samlAssertion, int timeout);

        /// <summary>
        /// Obsolete with false gives a compiler warning, not an error, so existing callers still
        /// build.
        /// </summary>
        [Obsolete("Utilizzare VenetoGetPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug)", false)]
        string VenetoGetPatientList(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint);

        [Obsolete("Utilizzare VenetoGetNewPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug)", false)]
        string VenetoGetNewPatientList(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint);

        /// <summary>
        /// The _2 variants add a forcedResponseForDebug parameter after forcedEndpoint.
        /// </summary>
        string VenetoGetPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug);

        string VenetoGetNewPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug);
    }
}
