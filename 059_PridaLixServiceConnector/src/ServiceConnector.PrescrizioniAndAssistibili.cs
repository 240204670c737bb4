/*
 * Makes single SOAP calls through WCF to the CVPNSSN, AAGC and CVP service contracts, one call per
 * public method. Every method runs the same sequence: it sets the process-wide TLS and
 * certificate-validation policy, builds a ConfigurationChannelFactory from a named endpoint in
 * SistConfiguration, and attaches the client and service certificates. It then rewrites the
 * endpoint URI using ProvinciaAsl, creates a channel and makes the call. On failure the factory is
 * aborted and the exception rethrown. In every case the factory is closed and the XML held in the
 * MessageInspector fields is logged under the calling method's name.
 */
using Polly;
using System;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using PridaLix.ServiceConnector.AAGCServiceNew;
using PridaLix.ServiceConnector.CVPServiceDematNSSN;
using PridaLix.ServiceConnector.CVPServiceDemat;

namespace PridaLix.ServiceConnector
{
    public partial class ServiceConnector
    {
        
        /// <summary>
        /// Forwards the caller's request unchanged to the CVPNSSN port and returns the service's
        /// response, with a 10-second limit on the call.
        /// </summary>
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.chkPrescrizioneNSSNResponse ChkPrescrizioneDematNSSN(PridaLix.ServiceConnector.CVPServiceDematNSSN.chkPrescrizioneNSSNRequest par)
        {
            // The callback accepts a server certificate only when SslPolicyErrors is None.
            // ServicePointManager settings are static, so this affects every later HTTPS
            // connection in the process, not just this call. That is why each method sets it again
            // instead of relying on an earlier call.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => i == System.Net.Security.SslPolicyErrors.None;
            // Assigning Tls12 replaces the whole allowed-protocol set rather than adding to it.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // The endpoint name must match an entry in SistConfiguration. The using block disposes
            // the factory after the finally block has already closed or aborted it.
            using (var factory = new ConfigurationChannelFactory<PridaLix.ServiceConnector.CVPServiceDematNSSN.CVPNSSN>("CVPNSSNPort", SistConfiguration, null))
            {

                // Credentials must be set before CreateChannel opens the factory, because they are
                // applied at open time.
                factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                // Clearing both fields before the call keeps the finally-block logging from
                // reporting XML left over from a previous call.
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;

                //// change endpoint address dynamically
                var oldAddress = factory.Endpoint.Address.Identity;
                // Only the URI changes. The identity read from configuration (held in oldAddress)
                // is passed into the new address, so identity checking against the service stays
                // as configured.
                var newAddress = new EndpointAddress(
                new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)),
                    oldAddress);
                // This must happen before CreateChannel, since the channel is built from the
                // endpoint as it stands at that moment.
                factory.Endpoint.Address = newAddress;
                //Fine
                if (Utility.IsGateDebugging())
                { //Logging per debug plugin - Solo debug
                    // Added only in debug mode, and before CreateChannel, because endpoint
                    // behaviors are applied when the factory opens.
                    factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                // The OperationTimeout of 10 seconds means a slower reply raises a
                // TimeoutException, which the catch below handles.
                PridaLix.ServiceConnector.CVPServiceDematNSSN.CVPNSSN proxy = factory.CreateChannel();
                ((IContextChannel)proxy).OperationTimeout = new TimeSpan(0, 0, 10);

                try
                {
                    PridaLix.ServiceConnector.CVPServiceDematNSSN.chkPrescrizioneNSSNResponse resp = proxy.chkPrescrizioneNSSN(par);
                    return (resp);
                }
                catch (Exception ex)
                {
                    // Abort tears the factory down without the graceful close exchange, so a
                    // faulted channel is not waited on before the exception is rethrown.
                    factory.Abort();
                    throw ex;
                }
                finally
                {
                    // This block runs after both the return and the rethrow, so every attempt is
                    // logged whatever its outcome.
                    factory.Close();
                    // GetCurrentMethod().Name yields the enclosing method's name, for example
                    // "ChkPrescrizioneDematNSSN", which tags both log entries.
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Takes no input. It fills operator and application data and sends them with
        /// CodiceRegionaleMedico. No OperationTimeout is set, so the binding's configured timeouts
        /// apply.
        /// </summary>
        public AAGCServiceNew.listaEsentiResponse GetListaEsenti()
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => i == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            using (var factory = new ConfigurationChannelFactory<PridaLix.ServiceConnector.AAGCServiceNew.AAGC>("AAGCPort", SistConfiguration, null))
            {
                // Cleared here, before the channel exists, so the log only reflects this call.
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;
                factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                //// change endpoint address dynamically
                var oldAddress = factory.Endpoint.Address.Identity;
                var newAddress = new EndpointAddress(
                new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)),
                    oldAddress);
                factory.Endpoint.Address = newAddress;
                //Fine
                if (Utility.IsGateDebugging())
                { //Logging per debug plugin - Solo debug
                    factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                // The channel inherits the rewritten address and any debug behavior added above.
                PridaLix.ServiceConnector.AAGCServiceNew.AAGC proxy = factory.CreateChannel();
                try
                {

                    var datiOper = new PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore();
                    // The object is passed by ref, so GetDatiOperatore may fill it or replace it
                    // entirely; whatever it leaves in datiOper is what gets sent.
                    GetDatiOperatore(ref datiOper);

                    var datiApp = new PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo();
                    // Same pattern for the application data, which accompanies the operator data
                    // on every AAGC call in this class.
                    GetDatiApplicazione(ref datiApp);
                    return proxy.getListaEsenti(datiOper, datiApp, CodiceRegionaleMedico);
                }
                catch (Exception ex)
                {
                    factory.Abort();
                    throw ex;
                }
                finally
                {
                    factory.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Searches by fiscal code when one is given; otherwise it searches by surname, name and
        /// birth date through filtroGrp.
        /// </summary>
        public AAGCServiceNew.assistibiliResponse GetAssistibili(string codiceFiscale, string nome, string cognome, string dataNascita)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => i == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            using (var factory = new ConfigurationChannelFactory<PridaLix.ServiceConnector.AAGCServiceNew.AAGC>("AAGCPort", SistConfiguration, null))
            {
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;
                factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                //// change endpoint address dynamically
                var oldAddress = factory.Endpoint.Address.Identity;
                var newAddress = new EndpointAddress(
                new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)),
                    oldAddress);
                factory.Endpoint.Address = newAddress;
                //Fine
                if (Utility.IsGateDebugging())
                { //Logging per debug plugin - Solo debug
                    factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                PridaLix.ServiceConnector.AAGCServiceNew.AAGC proxy = factory.CreateChannel();
                try
                {

                    var datiOper = new PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore();
                    GetDatiOperatore(ref datiOper);

                    var datiApp = new PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo();
                    GetDatiApplicazione(ref datiApp);
                    // The code is normalized before deciding between search modes. For example,
                    // null becomes "", and "  abc12 " becomes "ABC12". ToUpper uses the current
                    // culture.
                    codiceFiscale = (codiceFiscale ?? string.Empty).Trim().ToUpper();

                    var filtroGrp = new AAGCServiceNew.filtroGrp();
                    // A code made only of spaces is already "" after Trim, so it falls into this
                    // branch.
                    if (string.IsNullOrWhiteSpace(codiceFiscale))
                    {
                        // nome, cognome and dataNascita are copied unchanged, without trimming or
                        // null checks.
                        filtroGrp.cognome = cognome;
                        filtroGrp.nome = nome;
                        filtroGrp.dataNascita = dataNascita;
                    }
                    else
                    {
                        // With a code present the filter is sent as null, so the name and
                        // birth-date arguments are ignored.
                        filtroGrp = null;
                    }

                    // When no code was given, codiceFiscale is sent as "" rather than null.
                    PridaLix.ServiceConnector.AAGCServiceNew.assistibiliResponse resp = proxy.getAssistibili(datiOper, datiApp, codiceFiscale, CodiceRegionaleMedico, filtroGrp);

                    return (resp);
                }
                catch (Exception ex)
                {
                    factory.Abort();
                    throw ex;
                }
                finally
                {
                    factory.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Sends the two period bounds to the AAGC service together with CodiceRegionaleMedico.
        /// </summary>
        public AAGCServiceNew.listaScelteRevocheResponse GetListaScelteRevoche(string dataInizioPeriodo, string dataFinePeriodo)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => i == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            using (var factory = new ConfigurationChannelFactory<PridaLix.ServiceConnector.AAGCServiceNew.AAGC>("AAGCPort", SistConfiguration, null))
            {
                factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                //// change endpoint address dynamically
                var oldAddress = factory.Endpoint.Address.Identity;
                var newAddress = new EndpointAddress(
                new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)),
                    oldAddress);
                factory.Endpoint.Address = newAddress;
                //Fine
                if (Utility.IsGateDebugging())
                { //Logging per debug plugin - Solo debug
                    factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                PridaLix.ServiceConnector.AAGCServiceNew.AAGC proxy = factory.CreateChannel();
                try
                {

                    var datiOper = new PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore();
                    GetDatiOperatore(ref datiOper);

                    var datiApp = new PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo();
                    GetDatiApplicazione(ref datiApp);
                    // The period strings are passed through unchanged, with no parsing or
                    // validation in this method.
                    AAGCServiceNew.listaScelteRevocheResponse resp = proxy.getListaScelteRevoche(datiOper, datiApp, CodiceRegionaleMedico, dataInizioPeriodo, dataFinePeriodo);

                    return (resp);
                }
                catch (Exception ex)
                {
                    factory.Abort();
                    throw ex;
                }
                finally
                {
                    factory.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Same flow as ChkPrescrizioneDematNSSN, but against the CVP contract and its "CVPPort"
        /// endpoint.
        /// </summary>
        public PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneResponse ChkPrescrizione(PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneRequest par)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => i == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            
            // This factory uses the CVP contract, a different one from the CVPNSSN contract used
            // by the NSSN methods.
            using (var factory = new ConfigurationChannelFactory<PridaLix.ServiceConnector.CVPServiceDemat.CVP>("CVPPort", SistConfiguration, null))
            {
                
                factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                //// change endpoint address dynamically
                var oldAddress = factory.Endpoint.Address.Identity;
                var newAddress = new EndpointAddress(
                new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)),
                    oldAddress);
                factory.Endpoint.Address = newAddress;
                //Fine
                if (Utility.IsGateDebugging())
                { //Logging per debug plugin - Solo debug
                    factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                // The same 10-second OperationTimeout applies here as in the NSSN check.
                PridaLix.ServiceConnector.CVPServiceDemat.CVP proxy = factory.CreateChannel();
                ((IContextChannel)proxy).OperationTimeout = new TimeSpan(0, 0, 10);

                try
                {
                    PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneResponse resp = proxy.chkPrescrizione(par);
                    return (resp);
                }
                catch (Exception ex)
                {
                    factory.Abort();
                    throw ex;
                }
                finally
                {
                    factory.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }
        /// <summary>
        /// Unlike the other methods, the certificate and address setup and channel creation sit
        /// inside the try. A failure there, such as a malformed URI from GetEndpointUrl, therefore
        /// also aborts the factory and gets logged.
        /// </summary>
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.setRegistraPrescrizioneNSSNResponse SetRegistraPrescrizioneNSSN (PridaLix.ServiceConnector.CVPServiceDematNSSN.setRegistraPrescrizioneNSSNRequest par)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => i == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            
            using (var factory = new ConfigurationChannelFactory<PridaLix.ServiceConnector.CVPServiceDematNSSN.CVPNSSN>("CVPNSSNPort", SistConfiguration, null))
            {
                
                
                try
                {
                    // Cleared inside the try, so even a setup failure logs empty strings rather
                    // than a previous call's XML.
                    MessageInspector.xmlRequest = string.Empty;
                    MessageInspector.xmlResponse = string.Empty;
                    factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                    factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                    //// change endpoint address dynamically
                    var oldAddress = factory.Endpoint.Address.Identity;
                    var newAddress = new EndpointAddress(
                    new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)),
                        oldAddress);
                    factory.Endpoint.Address = newAddress;
                    //Fine
                    if (Utility.IsGateDebugging())
                    { //Logging per debug plugin - Solo debug
                        factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                    }

                    // No OperationTimeout is set here, so the binding's send timeout governs the
                    // call.
                    PridaLix.ServiceConnector.CVPServiceDematNSSN.CVPNSSN proxy = factory.CreateChannel();

                    PridaLix.ServiceConnector.CVPServiceDematNSSN.setRegistraPrescrizioneNSSNResponse resp = proxy.setRegistraPrescrizioneNSSN(par);
                    return (resp);
                }
                catch (Exception ex)
                {
                    // Reached by setup errors as well as service faults, since both happen inside
                    // the try.
                    factory.Abort();
                    throw ex;
                }
                finally
                {
                    // Close and logging follow both the successful return and the rethrow,
                    // matching the other methods.
                    factory.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

    }
}
