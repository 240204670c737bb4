/*
 * Connects to the CVP and AAGC WCF services using X.509 client certificates and a configuration
 * file chosen at run time. Init must run first: it fetches a PIN through a notification event,
 * stores the operator's codes, maps the ASL code to a province, loads the certificates and opens
 * the mapped configuration, then hands the PIN back. Each service method then builds a
 * ConfigurationChannelFactory from that configuration, attaches the certificates, rewrites the
 * endpoint URI for the province and calls one operation. It logs the request and response XML held
 * in the static MessageInspector fields.
 */
#define TRACE
using System;
using System.Configuration;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static PridaLix.ServiceConnector.AAGCServiceNew.AAGC;
using aagcNew = PridaLix.ServiceConnector.AAGCServiceNew;

using PridaLix.ServiceConnector.CVPServiceDemat;





namespace PridaLix.ServiceConnector
{
    public partial class ServiceConnector
    {
        #region Members

        private const string NomeApplicazione = "SYLENOR";
        private const string ProduttoreApplicazione = "WELLELIX S.R.L.";
        private const string VersioneApplicazione = "13.38";
        private const string CodiceApplicazione = "<CODICE_APPLICAZIONE>";
        /// <summary>
        /// Empty until Init, which fills it with the PIN_GET reply, sends it back with PIN_SET and
        /// later uses it to unlock the authentication certificate's private key.
        /// </summary>
        private string pin = "";

        #endregion Members

        #region Public properties

        public Configuration SistConfiguration { get; private set; }

        public X509Certificate2 CertificatoDiAutenticazione { get; private set; }

        public X509Certificate2 CertificatoDiFirma { get; private set; }

        public X509Certificate2 CertificatoDiServizio { get; private set; }

        public string ProvinciaAsl { get; private set; }

        public string CodiceFiscaleOperatore { get; private set; }

        public string CodiceRegionaleMedico { get; private set; }

        public string ConfigPath { get; private set; }

        public bool IsDebugging { get; private set; }

        public string CodiceAsl { get; private set; }
        public string VersioneServizi { get; private set; }
        public string RuoloIstituzionaleOperatore { get; private set; }
        public string StrutturaOperatore { get; private set; }
        #endregion Public properties
        #region Public methods
        /// <summary>
        /// Always returns true when it completes; an unknown ASL code or any other failing step
        /// throws instead. The throw comes before PIN_SET is sent.
        /// </summary>
        public bool Init(string sistConfig, string codiceFiscaleMedico, string codiceRegionaleMedico, string codiceAslMedico, bool debug = false)
        {
            // recupero pin
            pin = global::Utility.NorvatecNotificationHelper.NotificaEvento("PIN_GET", "null", "", 10000);
            VersioneServizi = "4.03";
            ConfigPath = sistConfig;

            IsDebugging = Utility.IsGateDebugging();
            CodiceAsl = codiceAslMedico;
            CodiceFiscaleOperatore = codiceFiscaleMedico;
            CodiceRegionaleMedico = codiceRegionaleMedico;

            // Must run before any service call, because every endpoint URI is rebuilt from
            // ProvinciaAsl.
            SetProvinciaASL();
            ImpostaCertificati();

            // The channel factories read their endpoint and binding sections from this file, so
            // Init must finish before ChkPrescrizioneDemat or GetAssistibileInAnagrafe is called.
            SistConfiguration = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = sistConfig }, ConfigurationUserLevel.None);

            SetDatiOperatore();
            global::Utility.NorvatecNotificationHelper.NotificaEvento("PIN_SET", pin, "", 10000);

            return true;
        }

        private void SetProvinciaASL()
        {
            // Surrounding spaces are ignored, so " 114 " gives "ba". A null CodiceAsl throws
            // NullReferenceException here instead of the ArgumentException below.
            switch (this.CodiceAsl.Trim())
            {
                case "106":
                    this.ProvinciaAsl = "br";
                    break;
                case "112":
                    this.ProvinciaAsl = "ta";
                    break;
                case "113":
                    this.ProvinciaAsl = "bt";
                    break;
                case "114":
                    this.ProvinciaAsl = "ba";
                    break;
                case "115":
                    this.ProvinciaAsl = "fg";
                    break;
                case "116":
                    this.ProvinciaAsl = "le";
                    break;
                default:
                    throw new ArgumentException($"Codice Asl ({CodiceAsl}) non trovato!", this.CodiceAsl);
            }
        }

        public CVPServiceDemat.chkPrescrizioneResponse ChkPrescrizioneDemat(CVPServiceDemat.chkPrescrizioneRequest par)
        {
            // ServicePointManager settings are process-wide, so each call replaces the callback
            // and protocol for every connection in the process. The callback accepts a server
            // certificate only when there are no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)(
                (c, d, e, i) => i == SslPolicyErrors.None);
            // Only TLS 1.2 is allowed here, while GetAssistibileInAnagrafe also allows TLS 1.3.
            // Whichever method ran last decides this for later connections.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            using (ConfigurationChannelFactory<CVPServiceDemat.CVP> cvp = new ConfigurationChannelFactory<CVPServiceDemat.CVP>("CVPPort", SistConfiguration, null))
            {
                cvp.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                cvp.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                // The inspector fields are static and shared. They are cleared before each call so
                // the logging in finally does not show XML left over from an earlier call.
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;

                EndpointIdentity endpointIdentity = cvp.Endpoint.Address.Identity;
                // Only the URI is replaced. The identity from the configured address is carried
                // over so that server identity checks keep the configured value.
                cvp.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(cvp.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), endpointIdentity);

                if (Utility.IsGateDebugging())
                {
                    cvp.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }
                // The operation timeout on the next line is 20 seconds and applies only to this
                // channel.
                CVPServiceDemat.CVP cvpClient = cvp.CreateChannel();
                ((IContextChannel)cvpClient).OperationTimeout = new TimeSpan(0, 0, 20);

                try
                {
                    // On failure the factory is aborted and the exception rethrown. The finally
                    // block still closes the factory and logs whatever XML was captured.
                    return cvpClient.chkPrescrizione(par);
                }
                catch (Exception ex)
                {
                    cvp.Abort();
                    throw ex;
                }
                finally
                {
                    cvp.Close();
                    // GetCurrentMethod().Name gives the method's own name as the log label.
                    Logger.LogRequest(MessageInspector.xmlRequest, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        public aagcNew.assistibileGetAssistibileInAnagrafe GetAssistibileInAnagrafe(dynamic request)
        {
            ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)((c, d, e, i) => i == SslPolicyErrors.None);
            // No OperationTimeout is set on this channel, so the timeout comes from the binding in
            // the configuration.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> aagc = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", SistConfiguration, null))
            {
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;
                aagc.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                aagc.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                EndpointIdentity endpointIdentity = aagc.Endpoint.Address.Identity;

                aagc.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(aagc.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), endpointIdentity);

                if (Utility.IsGateDebugging())
                {
                    aagc.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                AAGCServiceNew.AAGC aagcClient = aagc.CreateChannel();

                try
                {
                    AAGCServiceNew.datiOperatore datiOperatore = new AAGCServiceNew.datiOperatore();
                    // The operator and application blocks are filled by ref before each lookup, so
                    // they are built again on every call.
                    this.GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);

                    AAGCServiceNew.datiApplicativo datiApplicazione = new AAGCServiceNew.datiApplicativo();
                    this.GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicazione);

                    // The request is dynamic, and each member is read through .Value. A missing
                    // member fails at run time inside the try and goes through Abort. The code is
                    // trimmed and upper-cased, so "  abc1 " becomes "ABC1".
                    string codiceAssistito = ((string)request.codiceAssistito.Value.Trim().ToUpper());

                    // dataRif is passed through unchanged, with no parsing or format check.
                    string dataRif = ((string)request.dataRif.Value);

                    AAGCServiceNew.assistibileGetAssistibileInAnagrafe assistito = aagcClient.getAssistibileInAnagrafe(datiOperatore, datiApplicazione, codiceAssistito, dataRif);

                    return assistito;

                }
                catch (Exception ex)
                {
                    aagc.Abort();
                    throw ex;
                }
                finally
                {
                    aagc.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
        }
        #endregion Public methods

        #region Private methods


        /// <summary>
        /// Returns an unopened factory that the caller must close or dispose. Unlike
        /// ChkPrescrizioneDemat, it does not clear the inspector fields or set a timeout. The
        /// client certificate is resolved through ConfigureClientCertificateOptimal.
        /// </summary>
        private ConfigurationChannelFactory<CVPServiceDemat.CVP> CreateCVPChannelFactory()
        {
            var cvp = new ConfigurationChannelFactory<CVPServiceDemat.CVP>(
                "CVPPort",
                SistConfiguration,
                null
            );

            ConfigureClientCertificateOptimal(cvp);
            cvp.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

            EndpointIdentity endpointIdentity = cvp.Endpoint.Address.Identity;
            cvp.Endpoint.Address = new EndpointAddress(
                new Uri(Utility.GetEndpointUrl(cvp.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)),
                endpointIdentity);

            if (Utility.IsGateDebugging())
            {
                cvp.Endpoint.Behaviors.Add(new MyEndpointBehavior());
            }

            return cvp;
        }

        /// <summary>
        /// Generic over the contract type, so any ConfigurationChannelFactory can share the same
        /// certificate logic.
        /// </summary>
        private void ConfigureClientCertificateOptimal<T>(ConfigurationChannelFactory<T> channelFactory)
        {
            try
            {
                // Looks up the certificate in the CurrentUser My store by the serial number of
                // CertificatoDiAutenticazione. SetCertificate throws when no match is found, which
                // sends control to the fallback.
                channelFactory.Credentials.ClientCertificate.SetCertificate(
                    StoreLocation.CurrentUser,
                    StoreName.My,
                    X509FindType.FindBySerialNumber,
                    CertificatoDiAutenticazione.SerialNumber
                );
            }
            catch (Exception)
            {
                // The PIN is applied only when it is non-empty and is not the "ULTIMO_TENTATIVO"
                // value. Otherwise the in-memory certificate is used as it is.
                if (!string.IsNullOrEmpty(pin) && pin != "ULTIMO_TENTATIVO")
                {
                    CertificatoDiAutenticazione.SetPinForPrivateKey(this.pin);
                }
                // The fallback attaches the certificate object held in memory instead of the copy
                // from the store.
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
            }
        }
        #endregion
    }
}
