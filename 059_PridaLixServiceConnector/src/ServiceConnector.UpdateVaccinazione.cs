/*
 * Sends an update for one vaccination record to the AAGC SOAP service over WCF and returns the
 * service's result item. It first sets process-wide TLS settings, then builds a channel factory
 * from the stored configuration and certificates, and rewrites the endpoint address using
 * ProvinciaAsl. The loosely typed request is mapped field by field into the service call. Whether
 * the call succeeds or fails, the XML captured in the shared MessageInspector fields is logged
 * afterwards.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace PridaLix.ServiceConnector
{
    public partial class ServiceConnector
    {
        public AAGCServiceNew.updateVaccinazioneResItem UpdateVaccinazione(dynamic request)
        {
            // The callback is set on ServicePointManager, so it applies to every HTTPS connection
            // in the AppDomain. It accepts a server certificate only when SslPolicyErrors is None.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((object c, X509Certificate d, X509Chain e, SslPolicyErrors i) =>
            {
                return i == SslPolicyErrors.None;
            });
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // "AAGCPort" selects the endpoint configuration inside SistConfiguration.
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", SistConfiguration, null))
            {
                // These static fields are shared state. Clearing them here stops the logs in the
                // finally block from showing XML left over from an earlier call.
                MessageInspector.xmlRequest = String.Empty;
                MessageInspector.xmlResponse = String.Empty;
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                // The original endpoint identity is saved, so the rebuilt address keeps it while
                // only the URI changes.
                EndpointIdentity endpointIdentity = channelFactory.Endpoint.Address.Identity;
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), endpointIdentity, new AddressHeader[0]);

                if (Utility.IsGateDebugging())
                {
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                try
                {
                    AAGCServiceNew.AAGC aagc =
                        channelFactory.CreateChannel();

                    // A null gravidanza maps to a null statoGravidanza. Any other value is wrapped
                    // in a statoGravidanzaItem.
                    AAGCServiceNew.statoGravidanzaItem statoGravidanzaItem = request.gravidanza == null ? null : new AAGCServiceNew.statoGravidanzaItem
                    {
                        stato = request.gravidanza.Value
                    };

                    AAGCServiceNew.datiOperatore datiOperatore = new AAGCServiceNew.datiOperatore();
                    // The helper fills the freshly created object through the ref parameter.
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);

                    AAGCServiceNew.datiApplicativo datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);

                    // request is dynamic, so each .Value access is resolved at runtime. A member
                    // missing from the request throws a runtime binder exception here, and that
                    // exception goes to the catch block.
                    var result =
                    aagc.updateVaccinazione(
                        idVaccinazione: request.idVaccino.Value,
                        datiOperatore: datiOperatore,
                        datiApplicativo: datiApplicativo,
                        categoriaRischio: request.categoriaRischio.Value,
                        codiceAIC: request.codiceAIC.Value,
                        codiceFiscaleAssistito: request.codiceFiscaleAssistito.Value,
                        codiceFiscaleVaccinatore: request.codiceFiscaleVaccinatore.Value,
                        codiceStruttura: request.codiceStruttura.Value,
                        condizioneRischio: request.condizioneRischio.Value,
                        dataSomministrazione: request.dataSomministrazione.Value,
                        modalitaPagamento: request.modalitaPagamento.Value,
                        numeroLotto: request.numeroLotto.Value,
                        oscuramentoFSE: request.oscuramentoFSE.Value,
                        scadenzaLotto: request.scadenzaLotto.Value,
                        sitoInoculazione: request.sitoInoculazione.Value,
                        tipologiaErogatore: request.tipologiaErogatore.Value,
                        viaSomministrazione: request.viaSomministrazione.Value,
                        statoGravidanza: statoGravidanzaItem,
                        somministrazioneDomiciliare: request.sommDomiciliare.Value,
                        numeroCellulare: request.numeroCellulare.Value,
                        contattoMail: request.contattoMail.Value);

                    return result;
                }
                catch (Exception ex)
                {
                    // Abort tears the factory down without a graceful close before the exception
                    // is rethrown. The finally block still runs after this.
                    channelFactory.Abort();
                    throw ex;
                }
                finally
                {
                    channelFactory.Close();

                    // MethodBase.GetCurrentMethod().Name gives "UpdateVaccinazione", which is used
                    // as the log label for both the request and the response.
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }
    }
}
