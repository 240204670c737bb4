/*
 * Sends one setVaccinazione call to the AAGC service. The channel is built from the "AAGCPort"
 * configuration, with client and service certificates attached and the endpoint URL chosen for
 * ProvinciaAsl. Each request field is read with ?.Value, so a null member is passed on as null
 * instead of throwing. The static MessageInspector buffers are cleared before the call and logged
 * in the finally block, so whatever they hold is logged on both success and failure.
 */
namespace PridaLix.ServiceConnector {
public partial class ServiceConnector {
    public PridaLix.ServiceConnector.AAGCServiceNew.setVaccinazioneResItem SetVaccinazione(dynamic request) {
        // The callback and protocol are set on ServicePointManager, so they apply to the whole
        // process and not just this channel. A server certificate is accepted only when SSL
        // reports no policy errors.
        System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate(object c, System.Security.Cryptography.X509Certificates.X509Certificate d, System.Security.Cryptography.X509Certificates.X509Chain e, System.Net.Security.SslPolicyErrors i) {
            return i == System.Net.Security.SslPolicyErrors.None;
        };
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        using (var cf = new System.ServiceModel.Configuration.ConfigurationChannelFactory<PridaLix.ServiceConnector.AAGCServiceNew.AAGC>("AAGCPort", SistConfiguration, null)) {
            // Clearing the buffers here stops a previous call's XML from being logged under this
            // call's name.
            PridaLix.ServiceConnector.MessageInspector.xmlRequest = string.Empty;
            PridaLix.ServiceConnector.MessageInspector.xmlResponse = string.Empty;

            cf.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
            cf.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

            // The configured identity is saved and reused, so only the URI changes when the
            // address is rebuilt from the configured URI and ProvinciaAsl.
            System.ServiceModel.EndpointIdentity ei = cf.Endpoint.Address.Identity;
            cf.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(cf.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), ei);

            if (Utility.IsGateDebugging()) {
                cf.Endpoint.Behaviors.Add(new MyEndpointBehavior());
            }

            try {
                var ws = cf.CreateChannel();
                PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore _do = new PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore();
                GetDatiOperatore(ref _do);
                PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApp = new PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo();
                GetDatiApplicazione(ref datiApp);
                // statoGravidanza is always sent as an item wrapping request.gravidanza, even when
                // that value is null.
                var stato = new AAGCServiceNew.statoGravidanzaItem {
                    stato = request.gravidanza?.Value
                };
                return ws.setVaccinazione(datiOperatore: _do, datiApplicativo: datiApp, categoriaRischio: request.categoriaRischio?.Value, codiceAIC: request.codiceAIC?.Value, codiceFiscaleAssistito: request.codiceFiscaleAssistito?.Value, codiceFiscaleVaccinatore: request.codiceFiscaleVaccinatore?.Value, codiceStruttura: request.codiceStruttura?.Value, condizioneRischio: request.condizioneRischio?.Value, dataSomministrazione: request.dataSomministrazione?.Value, modalitaPagamento: request.modalitaPagamento?.Value, numeroLotto: request.numeroLotto?.Value, oscuramentoFSE: request.oscuramentoFSE?.Value, scadenzaLotto: request.scadenzaLotto?.Value, sitoInoculazione: request.sitoInoculazione?.Value, tipologiaErogatore: request.tipologiaErogatore?.Value, viaSomministrazione: request.viaSomministrazione?.Value, statoGravidanza: stato, somministrazioneDomiciliare: request.somministrazioneDomiciliare?.Value, numeroCellulare: request.numeroCellulare?.Value, contattoMail: request.contattoMail?.Value);
            } catch (System.Exception ex) {
                // After any failure the factory is aborted instead of closed gracefully, and the
                // exception then goes back to the caller.
                cf.Abort();
                throw ex;
            }
            finally {
                cf.Close();

                // GetCurrentMethod().Name gives "SetVaccinazione", which labels both log entries.
                Logger.LogRequest(PridaLix.ServiceConnector.MessageInspector.xmlRequest, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Logger.LogResponse(PridaLix.ServiceConnector.MessageInspector.xmlResponse, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
    }
}
}
