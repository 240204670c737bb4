/*
 * Two methods call remote SOAP operations through WCF channels, both following the same sequence.
 * Each one sets process-wide certificate validation and TLS 1.2, then builds a
 * ConfigurationChannelFactory from SistConfiguration and attaches the client and service
 * certificates. It then swaps the endpoint URI for one derived from ProvinciaAsl and, when
 * debugging, adds MyEndpointBehavior before creating the channel. After filling operator and
 * application data through GetDatiOperatore and GetDatiApplicazione, it makes the call. It aborts
 * the factory on failure, and in all cases closes it and logs the MessageInspector.xmlRequest and
 * xmlResponse values.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using PridaLix.ServiceConnector.CVPServiceDemat;

namespace PridaLix.ServiceConnector
{
    public partial class ServiceConnector
    {
        public prescrizioneIdentificataResponse getPrescrizioneIdentificata(dynamic request)
        {
            // Replaces the callback for the whole app domain, so from here on every HTTPS
            // connection is accepted only when the handshake reports no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback =
                ((object c, X509Certificate d, X509Chain e, SslPolicyErrors i) => i == SslPolicyErrors.None);
            // Also process-wide: new connections are restricted to TLS 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Reads the "CVPPort" endpoint from SistConfiguration; the using block disposes the
            // factory after the finally block has run.
            using (ConfigurationChannelFactory<CVP> objconfig = new ConfigurationChannelFactory<CVP>("CVPPort", SistConfiguration, null))
            {
                // Credentials are set before CreateChannel, because the factory opens with
                // whatever credentials it holds at that point.
                objconfig.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                objconfig.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                // The configured identity is kept so the rebuilt address changes only the URI,
                // which GetEndpointUrl derives from the configured URI and ProvinciaAsl.
                EndpointIdentity identity = objconfig.Endpoint.Address.Identity;
                objconfig.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(objconfig.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), identity, Array.Empty<AddressHeader>());

                // The behavior must be added before CreateChannel, since behaviors are applied
                // when the factory opens.
                if (Utility.IsGateDebugging())
                {
                    objconfig.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                CVP client = objconfig.CreateChannel();

                datiOperatore dtOperatore = new datiOperatore();
                this.GetDatiOperatore(ref dtOperatore);

                datiApplicativo dtApplicativo = new datiApplicativo();
                this.GetDatiApplicazione(ref dtApplicativo);

                try
                {
                    // request is dynamic, so codiceFiscaleAssistito and iup are resolved at run
                    // time and must expose Value; two arguments are passed as empty strings.
                    return client.getPrescrizioneIdentificata(dtOperatore, dtApplicativo, request.codiceFiscaleAssistito.Value, "", request.iup.Value, this.VersioneServizi, "");
                }
                catch (Exception ex)
                {
                    // On any failure the factory is torn down without a graceful close before the
                    // exception propagates.
                    objconfig.Abort();
                    throw ex;
                }
                finally
                {
                    objconfig.Close();
                    // The first log entry keys the request as fiscal code, hyphen, iup.
                    Logger.LogRequest(request.codiceFiscaleAssistito.Value + "-" + request.iup.Value, MethodBase.GetCurrentMethod().Name);
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        public PridaLix.ServiceConnector.AAGCServiceNew.esenzioniAttiveResponse GetEsenzioni(string codiceFiscaleAssistito)
        {
            ServicePointManager.ServerCertificateValidationCallback =
                ((object c, X509Certificate d, X509Chain e, SslPolicyErrors i) => i == SslPolicyErrors.None);
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            using (ConfigurationChannelFactory<PridaLix.ServiceConnector.AAGCServiceNew.AAGC> objconfig = new ConfigurationChannelFactory<PridaLix.ServiceConnector.AAGCServiceNew.AAGC>("AAGCPort", SistConfiguration, null))
            {
                // Clears the captured XML so the logs below show only this call's messages.
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;

                objconfig.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                objconfig.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                EndpointIdentity identity = objconfig.Endpoint.Address.Identity;
                objconfig.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(objconfig.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), identity, Array.Empty<AddressHeader>());

                if (Utility.IsGateDebugging())
                {
                    objconfig.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                PridaLix.ServiceConnector.AAGCServiceNew.AAGC client = objconfig.CreateChannel();

                try
                {
                    PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore dtOperatore = new PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore();
                    this.GetDatiOperatore(ref dtOperatore);

                    PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo dtApplicativo = new PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo();
                    this.GetDatiApplicazione(ref dtApplicativo);

                    // The fiscal code is trimmed and upper-cased, and the reference date is the
                    // local current date formatted day/month/four-digit year.
                    PridaLix.ServiceConnector.AAGCServiceNew.esenzioniAttiveResponse responseLocal = client.getEsenzioniAttive(dtOperatore, dtApplicativo, codiceFiscaleAssistito.Trim().ToUpper(),
                          DateTime.Now.ToString("dd/MM/yyyy"));
                    return responseLocal ?? null;
                }
                catch (Exception ex)
                {
                    objconfig.Abort();
                    throw ex;
                }
                finally
                {
                    // Runs on both success and failure, after the return value is computed or the
                    // exception is rethrown.
                    objconfig.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }
    }
}
