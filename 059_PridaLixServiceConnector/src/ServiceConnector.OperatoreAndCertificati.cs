/*
 * Builds the operator and application identity that service requests carry, and loads the
 * certificates they use. The smart-card PIN is applied to the authentication certificate, and
 * wrong entries are counted across calls. The service certificate is loaded from a folder first,
 * then from an embedded resource chosen by endpoint host. The operator's role and structure are
 * read from per-operator cache files under the app path, or fetched from the AAA service and
 * written back to them. The application block gets a fresh nonce, a UTC timestamp and a SHA-1
 * digest binding the two to the application code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using Newtonsoft.Json;
using PridaLix.ServiceConnector.AAAServiceNew;
using PridaLix.ServiceConnector.AAGCServiceNew;
using PridaLix.ServiceConnector.CVPServiceDemat;

namespace PridaLix.ServiceConnector
{
    public partial class ServiceConnector
    {
        /// <summary>
        /// Wrong-PIN counter. It is static, so every instance shares it and it is never reset here.
        /// Starting at 1, the first failure shows "Tentativo 2 di 3".
        /// </summary>
        private static int tentativoPin = 1;

        private static string _staticNonce = null;
        private static string _staticCreated = null;
        private static string _staticDigest = null;
        private static object _datiApplicazioneLock = new object();

        /// <summary>
        /// Asks for the PIN when none is held and applies it to the authentication certificate's
        /// private key. A wrong PIN makes the method call itself again until the counter reaches 3.
        /// </summary>
        internal void SetPinForm()
        {
            // This sentinel, set after the last allowed failure, stops any further prompting or
            // PIN setting.
            if (pin == "ULTIMO_TENTATIVO")
                return;
            if (string.IsNullOrEmpty(pin))
            {
                using (frmPIN frmpin = new frmPIN())
                {
                    if (frmpin.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        pin = frmpin.PIN;
                }
            }

            if (!string.IsNullOrEmpty(pin))
            {
                try
                {
                    X509Certificate2Extension.SetPinForPrivateKey(CertificatoDiAutenticazione, pin);
                }
                catch (Exception exception)
                {
                    // Only errors whose message contains "PIN" count as a wrong PIN. Any other
                    // exception ends the method quietly, with no retry.
                    if (exception.Message.Contains("PIN"))
                    {
                        tentativoPin++;
                        System.Windows.Forms.MessageBox.Show(string.Format("PIN errato. Tentativo {0}  di 3.", tentativoPin.ToString()), "PIN ERRATO");
                        // Trace: first failure takes the counter to 2, so the PIN is cleared and
                        // the prompt shown again. A second failure takes it to 3 and takes the
                        // else branch.
                        if (tentativoPin < 3)
                        {
                            pin = string.Empty;
                            SetPinForm();
                        }
                        else
                        {
                            pin = "ULTIMO_TENTATIVO";

                            // Deleting the cached role and signature files for this operator
                            // forces them to be rebuilt next time. Per the message shown, the last
                            // attempt is left to the smart-card software.
                            File.Delete(Path.Combine(Utility.AppPath(), string.Format("{0}{1}_aut.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore)));
                            File.Delete(Path.Combine(Utility.AppPath(), string.Format("{0}{1}_firma.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore)));
                            System.Windows.Forms.MessageBox.Show("PIN errato. L'ultimo tentativo verrà gestito direttamente dal software della SmartCard.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the certificate expected from the service for the configured province. Throws if
        /// neither the folder nor the embedded resources have one.
        /// </summary>
        public X509Certificate2 RecuperaCertificatoServizio()
        {
            Uri serviceEndpoint;
            X509Certificate2 serviceCertificate;
            string nomeCertificato = "pddasl-preprod";
            serviceEndpoint = Utility.GetServiceUri(ConfigPath, ProvinciaAsl);
            // Default resource name for hosts not listed in the switch below: "pddasl-coll" when
            // the host contains that text, otherwise "pddasl-preprod".
            if (serviceEndpoint.Host.Contains("pddasl-coll"))
            {
                nomeCertificato = "pddasl-coll";
            }

            // A certificate found in the folder for this host takes priority over the embedded
            // resources.
            serviceCertificate = Utility.RecuperaCertificatoServizioDaCartella(serviceEndpoint.DnsSafeHost);
            if (serviceCertificate != null)
            {
                return serviceCertificate;
            }

            switch (serviceEndpoint.DnsSafeHost)
            {
                case "pddasl-coll.rmmg.rsr.rupar.telbelia.it":
                    nomeCertificato = "pddasl_coll_rmmg_rsr_rupar_telbelia_it_cer";
                    break;
                case "pdd-asl-test.rmmg.rsr.rupar.telbelia.it":
                    nomeCertificato = "pdd_asl_test_rmmg_rsr_rupar_telbelia_it_cer";
                    break;
                case "wsit-virtasl.rmmg.rsr.rupar.telbelia.it":
                    nomeCertificato = "wsit_virtasl_rmmg_rsr_rupar_telbelia_it_cer";
                    break;
                case "pdd-virtasl.rmmg.rsr.rupar.telbelia.it":
                    nomeCertificato = "pdd_virtasl_rmmg_rsr_rupar_telbelia_it_cer_new";
                    break;
                case "misr-coll.sanita.regione.rsr.rupar.telbelia.it":
                    nomeCertificato = "misr-coll_sanita_regione_rsr_rupar_telbelia_it_cer";
                    break;
                case "pddasl-preprod.sanita.regione.rsr.rupar.telbelia.it":
                    nomeCertificato = "pddasl-preprod";
                    break;
            }
            // The resource name is the namespace prefix plus the chosen name. A missing resource
            // gives a null stream, which leads to the exception.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PridaLix.ServiceConnector."+ nomeCertificato))
            {
                if (stream != null)
                {
                    byte[] binaryCertificate = new byte[stream.Length];
                    stream.Read(binaryCertificate, 0, binaryCertificate.Length);
                    serviceCertificate = new X509Certificate2(binaryCertificate);
                    return serviceCertificate;
                }
                else
                {
                    throw new Exception("Certificato del servizio non trovato");
                }
            }
        }

        /// <summary>
        /// Fills RuoloIstituzionaleOperatore and StrutturaOperatore, preferring the per-operator
        /// cache files. Any exception, including a failed service call, falls back to whatever
        /// cache files exist.
        /// </summary>
        internal void SetDatiOperatore()
        {
            try
            {
                if (new FileInfo(Path.Combine(Utility.AppPath(), "NORVATEC\\SIST\\" + CodiceFiscaleOperatore + "_ruolo.tmp")).Exists)
                {
                    RuoloIstituzionaleOperatore = File.ReadAllText(Path.Combine(Utility.AppPath(), "NORVATEC\\SIST\\" + CodiceFiscaleOperatore + "_ruolo.tmp"));
                }
                if (new FileInfo(Path.Combine(Utility.AppPath(), "NORVATEC\\SIST\\" + CodiceFiscaleOperatore + "_struttura.tmp")).Exists)
                {
                    StrutturaOperatore = File.ReadAllText(Path.Combine(Utility.AppPath(), "NORVATEC\\SIST\\" + CodiceFiscaleOperatore + "_struttura.tmp"));
                }

                // Calls the service when either value is still blank, even if the other one came
                // from cache.
                if (string.IsNullOrWhiteSpace(RuoloIstituzionaleOperatore) || string.IsNullOrWhiteSpace(StrutturaOperatore))
                {
                    // Takes the first assignment whose role code is "RIS000043". FirstOrDefault
                    // returns null when none matches, and the next line's dereference then throws
                    // into the catch.
                    incarico defIncarico = ((IEnumerable<incarico>)GetRuoliStruttureOperatore()).Where(r => r.codRuoloIstituzionale == "RIS000043").FirstOrDefault();
                    RuoloIstituzionaleOperatore = defIncarico.codRuoloIstituzionale;
                    StrutturaOperatore = defIncarico.codStruttura;
                    // The cache files are written only when both values are non-blank, so a
                    // partial result is never saved.
                    if (!string.IsNullOrWhiteSpace(RuoloIstituzionaleOperatore) && !string.IsNullOrWhiteSpace(StrutturaOperatore))
                    {
                        System.IO.File.WriteAllText(System.IO.Path.Combine(Utility.AppPath(), string.Format("{0}{1}_ruolo.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore)), RuoloIstituzionaleOperatore);
                        System.IO.File.WriteAllText(System.IO.Path.Combine(Utility.AppPath(), string.Format("{0}{1}_struttura.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore)), StrutturaOperatore);
                    }
                }
            }
            catch (Exception)
            {
                if (new FileInfo(Path.Combine(Utility.AppPath(), string.Format("{0}{1}_ruolo.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore))).Exists)
                {
                    RuoloIstituzionaleOperatore = File.ReadAllText(Path.Combine(Utility.AppPath(), string.Format("{0}{1}_ruolo.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore)));
                }
                if (new FileInfo(Path.Combine(Utility.AppPath(), string.Format("{0}{1}_struttura.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore))).Exists)
                {
                    StrutturaOperatore = File.ReadAllText(Path.Combine(Utility.AppPath(), string.Format("{0}{1}_struttura.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore)));
                }
            }
        }

        /// <summary>
        /// Calls the AAA service for the operator's assignments and returns the list, or null when
        /// the response has no return body. Errors leave their message in
        /// MessageInspector.xmlResponse.
        /// </summary>
        public elencoIncarichi GetRuoliStruttureOperatore()
        {
            // Both settings are process-wide on ServicePointManager, so they affect every HTTP
            // connection in the process, not just this call.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = ValidaCertificatoServer;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            using (ConfigurationChannelFactory<AAA> channelFactory = new ConfigurationChannelFactory<AAA>("AAAPort", SistConfiguration, null))
            {
                // Clears the shared request and response capture before the call, so what is left
                // afterwards belongs to this call.
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;
                try
                {
                    channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                    var originalUri = channelFactory.Endpoint.Address.Uri;
                    channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                    var originalIdentity = channelFactory.Endpoint.Address.Identity;
                    // Rewrites the configured URL for the province while keeping the original
                    // endpoint identity, so the identity check still applies to the new address.
                    channelFactory.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), originalIdentity);

                    if (Utility.IsGateDebugging())
                    {
                        channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                    }
                    AAA client = channelFactory.CreateChannel();
                    var request = new getRuoliStruttureOperatoreRequest(new AAAServiceNew.getRuoliStruttureOperatoreRequestBody(CodiceFiscaleOperatore));
                    var response = client.getRuoliStruttureOperatore(request);
                    if (response.Body.@return != null)
                    {
                        return response.Body.@return.elencoIncarichi;
                    }
                    return null;
                }

                catch (Exception exception)
                {
                    // Unwraps the exception by one level and rethrows a fault or the inner
                    // exception directly. Callers therefore see the underlying error rather than
                    // the wrapper.
                    if (exception.InnerException is FaultException)
                    {
                        FaultException fx = ((FaultException)exception.InnerException);
                        channelFactory.Abort();
                        MessageInspector.xmlResponse = fx.Message;
                        throw fx;
                    }
                    channelFactory.Abort();
                    if (exception.InnerException != null)
                    {
                        MessageInspector.xmlResponse = exception.InnerException.Message;
                        throw exception.InnerException;
                    }
                    else
                    {
                        MessageInspector.xmlResponse = exception.Message;
                        throw;
                    }
                }
                finally
                {
                    channelFactory.Close();
                }
            }
        }

        /// <summary>
        /// TLS callback that accepts any certificate without policy errors. Otherwise it accepts
        /// only one whose hash matches CertificatoDiServizio, so null on either side means
        /// rejection.
        /// </summary>
        private bool ValidaCertificatoServer(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;
            X509Certificate2 certificatoAtteso = CertificatoDiServizio;
            return certificate != null && certificatoAtteso != null
                && certificate.GetCertHash().SequenceEqual(certificatoAtteso.GetCertHash());
        }

        /// <summary>
        /// Copies the operator's tax code, structure and role onto any object with those members,
        /// resolved at run time through dynamic.
        /// </summary>
        internal void GetDatiOperatore<T>(ref T operatore)
        {
            // Loads the data only when both values are blank. If just one is missing, it is sent
            // as it is.
            if (string.IsNullOrWhiteSpace(RuoloIstituzionaleOperatore) && string.IsNullOrWhiteSpace(StrutturaOperatore))
            {
                SetDatiOperatore();
            }

            dynamic datiOperatore = operatore;
            datiOperatore.codiceFiscale = CodiceFiscaleOperatore;
            datiOperatore.codStruttura = StrutturaOperatore;
            datiOperatore.ruoloIstituzionale = RuoloIstituzionaleOperatore;
        }

        /// <summary>
        /// Fills the application block with creation time, name, nonce, producer, version and a
        /// digest. Each call produces a new nonce and timestamp.
        /// </summary>
        internal void GetDatiApplicazione<T>(ref T applicazione)
        {
            dynamic datiApplicazione = applicazione;
            // A Guid without dashes has 32 hex characters, and the first 20 form the nonce.
            string nonce = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);

            var currentTime = DateTime.Now;
            currentTime = currentTime.ToUniversalTime();
            // Local time converted to UTC. The T and Z are literal, giving a 20-character
            // timestamp with seconds precision.
            var created = currentTime.ToString("yyyy-MM-ddTHH:mm:ssZ");

            datiApplicazione.created = created;
            datiApplicazione.nome = NomeApplicazione;
            datiApplicazione.nonce = nonce;
            datiApplicazione.produttore = ProduttoreApplicazione;
            datiApplicazione.versione = VersioneApplicazione;

            // Digest input is nonce, then created, then the application code, joined with no
            // separators. For example, 20 + 20 characters plus the code's length.
            string stringhiona = string.Format("{0}{1}{2}", nonce, created, CodiceApplicazione);
            using (var sha1 = new SHA1CryptoServiceProvider())
            {
                // A SHA-1 hash of 20 bytes, Base64-encoded, always gives a 28-character digest.
                // ASCII encoding means any non-ASCII character in the code becomes '?' before
                // hashing.
                datiApplicazione.applDigest = Convert.ToBase64String(sha1.ComputeHash(System.Text.Encoding.ASCII.GetBytes(stringhiona)));
            }
        }
    }
}
