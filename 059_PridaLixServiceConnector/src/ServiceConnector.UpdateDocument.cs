/*
 * Sends an update or deprecation of a stored document to the remote document service over a WCF
 * channel built from the "IDocumentPort" configuration. The method first sets process-wide TLS
 * settings, then fills the shared myMessageInspectorParams object with audit fields from the
 * dynamic request and connector properties, and then sets credentials, the endpoint address and
 * the SAML behavior before creating the channel. Request and response XML are logged in the
 * finally block whether the call returns or throws.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Runtime.Remoting;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Xml.Schema;
using Org.BouncyCastle.Asn1.Cms;
using Polly;
using Utility;
using static PridaLix.ServiceConnector.Utility;

namespace PridaLix.ServiceConnector
{
    public partial class ServiceConnector
    {
        public IDocumentService.updateDocumentResponse UpdateDocument(dynamic request)
        {
            
            // Replaces the callback for the whole process, so a server certificate is accepted
            // only when the SSL policy reports no errors, for every later connection in the
            // process.
            ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => { return i == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            using (ConfigurationChannelFactory<IDocumentService.IDocument> myDocumentChannel =
                new ConfigurationChannelFactory<IDocumentService.IDocument>("IDocumentPort", SistConfiguration, null))
            {
                // Resets the XML fields of the shared parameters object so values left by an
                // earlier call do not carry over into this one.
                myMessageInspectorParams.xmlRequest = string.Empty;
                myMessageInspectorParams.xmlResponse = string.Empty;

                //Action per logging richieste al servizio interno
                myMessageInspectorParams.action = "updateDocument";

                // Only the exact string "Deprecated" is recorded as Annullo; any other status,
                // including null, is recorded as Aggiornamento.
                if (request.status == "Deprecated")
                    myMessageInspectorParams.actionID = enResourceAction.Annullo;
                else
                    myMessageInspectorParams.actionID = enResourceAction.Aggiornamento;
                myMessageInspectorParams.documentBlind = request.docBlind;
                myMessageInspectorParams.documentLOINC = request.LOINC;
                myMessageInspectorParams.operatorID = CodiceFiscaleOperatore;
                myMessageInspectorParams.organizationID = "160" + CodiceAsl;
                myMessageInspectorParams.patientConsent = request.patConsent;
                myMessageInspectorParams.resourceId = request.codiceFiscaleAssistito;
                try
                {


                    myDocumentChannel.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;

                    var uri1 = myDocumentChannel.Endpoint.Address.Uri;
                    myDocumentChannel.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                    EndpointIdentity identity = myDocumentChannel.Endpoint.Address.Identity;
                    // Keeps the configured identity while GetEndpointUrl rewrites the configured
                    // URI using ProvinciaAsl; this must happen before CreateChannel, which uses
                    // the endpoint as it stands at that moment.
                    myDocumentChannel.Endpoint.Address = new EndpointAddress(new Uri(GetEndpointUrl(myDocumentChannel.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), identity);
                    myDocumentChannel.Endpoint.Behaviors.Add(new MySAMLEndpointBehavior());
                    IDocumentService.IDocument documentChannel = myDocumentChannel.CreateChannel();

                    IDocumentService.document documentToSend = new IDocumentService.document();
                    IDocumentService.documentURI documentUri = new IDocumentService.documentURI();
                    
                    // The newly created documentURI is replaced by request.uri, which must convert
                    // to that type at run time.
                    documentUri = request.uri;

                    documentToSend.document1 = request.document;
                    // Only this exact LOINC string yields CertificatoDiMalattia; every other
                    // value, null included, becomes PatientSummary.
                    if (request.LOINC == "28653-4")
                        documentToSend.documentName = "CertificatoDiMalattia";
                    else
                        documentToSend.documentName = "PatientSummary";
                    documentToSend.status = request.status;
                    IDocumentService.updateDocumentRequest updateDocRequest = new IDocumentService.updateDocumentRequest();
                    updateDocRequest.documentURI = documentUri;
                    updateDocRequest.document = documentToSend;
                    updateDocRequest.repositoryDocumentURI = null;
                    // Returning here still runs the finally block, so the factory is closed and
                    // the exchange is logged after the response arrives.
                    return documentChannel.updateDocument(updateDocRequest);



                   
                }
                catch (Exception ex)
                {
                    // Aborting releases the factory without waiting for a graceful close before
                    // the exception is rethrown.
                    myDocumentChannel.Abort();
                    throw ex;
                }
                finally
                {
                    myDocumentChannel.Close();
                    // The log label comes from reflection on the running method, which gives
                    // UpdateDocument.
                    Logger.LogRequest(MessageInspector.xmlRequest, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
            
        }
    }
}
