/*
 * Connects a prescribing application to remote SIST services. It validates and stores operator and
 * ASL data, finds the service's X.509 certificate, and builds the per-call application and
 * operator headers. It also turns a prescription XML into a signed CDA document.
 * InizializzaPridaLix must run before any service call, because it sets three things: the static
 * ProvinciaAsl that GetServiceUri uses to adapt the endpoint, the application identity that
 * GetDatiApplicazione hashes, and the cached operator role and structure. The operator fiscal
 * code, ASL code and province are static, so every Main instance in the process shares them. The
 * CDA path runs CreaCda to transform the XML, then SignCda, which logs the request and passes the
 * bytes to firmaCDA2 for signing through SistHelper.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Configuration;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using Elvetia.Security.SmartcardLibrary;
using System.Windows.Forms;
using PridaLix.ServiceConnector;

namespace PridaLix
{
    /// <summary>
    /// Classe principale DLL verso SMART CARD E SERVIZI SIST
    /// </summary>
    public class Main
    {
        /// <summary>
        /// Set after the first InizializzaPridaLix pass, so SetDatiOperatore runs once per process
        /// rather than once per instance. Later Main objects start with an empty role and structure
        /// and rely on GetDatiOperatore to load them.
        /// </summary>
        private static bool ruolirecuperati = false;
        private static int tentativoPin = 1;
        /// <summary>
        /// Nonce, timestamp and digest from the most recent GetDatiApplicazione call. They are
        /// static, so each call from any instance overwrites the same values.
        /// </summary>
        private static string _staticNonce = null;
        private static string _staticCreated = null;
        private static string _staticDigest = null;
        private static object _datiApplicazioneLock = new object();

        /// <summary>
        /// Filled lazily by TelbeliaServiceConnector_Firma under _telbeliaLock. They hold the
        /// assembly loaded from disk, one instance of its connector type and the reflected Firma
        /// method, and all later calls in the process reuse them.
        /// </summary>
        private static Assembly _telbeliaAssembly = null;
        private static object _telbeliaServiceInstance = null;
        private static MethodInfo _telbeliaMethod = null;
        private static object _telbeliaLock = new object();

        public Main()
        {
            // Servizi receives this instance so that service calls can read the operator and
            // application data held here.
            this.Servizi = new PridaLix.Servizi(this);
            if (this.scm == null)
            {
                // SmartCardAssente and LettoreSmartCardAssente query this card manager.
                this.scm = SmartcardManager.GetManager();
            }
        }

        /// <summary>
        /// Static, so every instance shares it. InizializzaPridaLix stores it trimmed, and
        /// SetDatiOperatore uses it to name the per-operator cache files.
        /// </summary>
        public static string CodiceFiscaleOperatore { get; set; }

        /// <summary>
        /// Two-letter code chosen from the ASL code in InizializzaPridaLix. GetServiceUri passes it
        /// to Utility.GetEndpointUrl, so it must be set before any endpoint or certificate lookup.
        /// </summary>
        public static string ProvinciaAsl { get; set; }

        /// <summary>
        /// Oggetto Servizi Sist sulla quale effettuare le chiamate
        /// </summary>
        public PridaLix.Servizi Servizi { get; private set; }

        internal string RuoloIstituzionaleOperatore { get; set; }

        internal string StrutturaOperatore { get; set; }

        internal string NomeApplicazione { get; set; }

        internal string ProduttoreApplicazione { get; set; }

        internal string VersioneApplicazione { get; set; }

        internal string VersioneServizi { get; set; }

        internal string CodiceApplicazione { get; set; }

        internal string CodiceMedico { get; set; }

        /// <summary>
        /// Stored exactly as passed, without trimming, unlike the value used to choose
        /// ProvinciaAsl.
        /// </summary>
        public static string CodiceASL { get; set; }

        internal string ErrorMessage { get; set; }

        /// <summary>
        /// Pin del certificato di autenticazione della smartcard
        /// </summary>
        internal SecureString PinAutenticazione { get; set; }

        internal string PinCertificatoSmartCard { get; set; }

        internal string SerialNumberCertAutenticazione { get; set; }

        private readonly SmartcardManager scm;
        private object telbeliaServiceObject;
        /// <summary>
        /// Used as the project identifier when SignCda logs the outgoing CDA.
        /// </summary>
        public const string ProjectId = "TELBELIA";
        private IntPtr pinProviderHandle = IntPtr.Zero;

        public bool SmartCardAssente()
        {
            // When Utility reports self-signed certificate mode, no physical card is needed, so
            // the card is reported as present.
            if (Utility.UseSelfSignedCertificate())
            {
                return false;
            }
            return !this.scm.isAnySmartCardInserted();
        }

        /// <summary>
        /// Returns true only when the card manager lists zero readers. In self-signed mode a reader
        /// is always reported as present.
        /// </summary>
        public bool LettoreSmartCardAssente()
        {
            if (Utility.UseSelfSignedCertificate())
            {
                return false;
            }
            if (this.scm.ListReaders().Count == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Inizializzazione principale del sistema di integrazione
        /// </summary>
        /// <param name="codiceFiscaleOperatore">Codice fiscale dell'operatore</param>
        /// <param name="codiceRegionaleMedico">Codice regionale del medico</param>
        /// <param name="codiceAsl">Codice ASL del medico</param>
        /// <param name="recuperaRuoliStruttureOperatore">Se true vengono recuperati i servizi PridaLix dell'operatore e quindi valorizzati i ruoli e le strutture (Vedi risorse files ruolo.tmp e struttura.tmp nella cartella di sistema)</param>
        /// <param name="pinCertificato">pin del certificato di eventuale smartcard. Se si passa la stessa viene utilizzata per contattare I servizi SIST</param>
        /// <param name="serialNumberCertificato"></param>
        /// <param name="askPin">se passato true viene mostrata la richiesta comando AUTORIZZA drontamente nel programma (Solo se il user input Ã¨ stato abilitato. In alternativa ritorna un errore)</param>
        /// <returns></returns>
        public bool InizializzaPridaLix(string codiceFiscaleOperatore, string codiceRegionaleMedico, string codiceAsl, bool recuperaRuoliStruttureOperatore = false, string pinCertificato = null, string serialNumberCertificato = null, bool askPin = true)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(codiceFiscaleOperatore))
                {
                    throw new ArgumentNullException("codiceFiscaleOperatore", "Codice fiscale del medico mancante!");
                }

                // Length is checked on the raw value before trimming. A 16-character code padded
                // with a space is therefore 17 long and is rejected here.
                if (codiceFiscaleOperatore.Length != 16)
                {
                    throw new ArgumentException("Verificare la lunghezza del codice fiscale!", "codiceFiscaleOperatore");
                }

                if (string.IsNullOrWhiteSpace(codiceRegionaleMedico))
                {
                    throw new ArgumentNullException("codiceRegionaleMedico", "Codice regionale del medico mancante!");
                }

                // Only null or empty is rejected here. A blank ASL code passes this check and then
                // fails in the switch default below.
                if (string.IsNullOrEmpty(codiceAsl))
                {
                    throw new ArgumentNullException("codiceAsl", "Codice ASL del medico mancante!");
                }

                PinCertificatoSmartCard = pinCertificato;
                serialNumberCertificato = this.SerialNumberCertAutenticazione;
                codiceRegionaleMedico = codiceRegionaleMedico.Trim();
                CodiceFiscaleOperatore = codiceFiscaleOperatore.Trim();
                CodiceASL = codiceAsl;
                CodiceMedico = codiceRegionaleMedico;
                VersioneServizi = "4.03";
                // Matched after trimming, e.g. " 114 " selects "ba" while CodiceASL keeps the
                // spaces. Any code outside the six cases throws, and the fields assigned above
                // stay changed.
                switch (codiceAsl.Trim())
                {
                    case "106":
                        ProvinciaAsl = "br";
                        break;

                    case "112":
                        ProvinciaAsl = "ta";
                        break;

                    case "113":
                        ProvinciaAsl = "bt";
                        break;

                    case "114":
                        ProvinciaAsl = "ba";
                        break;

                    case "115":
                        ProvinciaAsl = "fg";
                        break;

                    case "116":
                        ProvinciaAsl = "le";
                        break;

                    default:
                        throw new ArgumentException(string.Format("Codice Asl ({0}) non trovato!", codiceAsl), codiceAsl);
                }

                // Sets the identity that GetDatiApplicazione reads for every later request header
                // and digest.
                SetDatiApplicativo("MILLEWIN", "SOFTWARE HOUSE S.R.L.", "13.38", "<CODICE_APPLICAZIONE>");
                // Roles are loaded only on the first initialisation in the process. A later call
                // with another operator finds ruolirecuperati already true and does not reload.
                if (!ruolirecuperati)
                {
                    this.SetDatiOperatore();
                    ruolirecuperati = true;
                }
                // The reader check comes after the role lookup, so operator data is already
                // populated when this exception is thrown.
                if (LettoreSmartCardAssente())
                    throw new Exception("SmartCardReader_Not_Found");

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Recupera il certificato relativo al servizio separatamente dal certificato dell'operatore.
        /// I certificati sono contenuti nella sotto-cartella cert e dovranno avere nomi uguali ai sequenti (compresi di estensione)
        /// pddasl-coll.rmmg.rsr.rupar.telbelia.it.cer (PROXY/PRODUZIONE)
        /// pdd-asl-test.rmmg.rsr.rupar.telbelia.it.cer (COLLAUDO)
        /// 
        /// </summary>
        /// <returns></returns>
        public static X509Certificate2 RecuperaCertificatoServizio()
        {
            // Default resource name, kept when the endpoint host matches none of the cases below.
            string fileNameCer = "pddasl_coll_rmmg_rsr_rupar_telbelia_it_cer";
            Uri serviceUri = GetServiceUri();
            // A valid certificate in the local cert folder whose subject contains the host takes
            // precedence over the embedded copies.
            X509Certificate2 oCert = RecuperaCertificatoServizioDaCartella(serviceUri.DnsSafeHost);
            if (oCert != null)
            {
                return oCert;
            }
            switch (serviceUri.DnsSafeHost)
            {
                case "pddasl-coll.rmmg.rsr.rupar.telbelia.it":
                    fileNameCer = "pddasl_coll_rmmg_rsr_rupar_telbelia_it_cer";
                    break;

                case "pdd-asl-test.rmmg.rsr.rupar.telbelia.it":
                    fileNameCer = "pdd_asl_test_rmmg_rsr_rupar_telbelia_it_cer";
                    break;

                case "wsit-virtasl.rmmg.rsr.rupar.telbelia.it":
                    fileNameCer = "wsit_virtasl_rmmg_rsr_rupar_telbelia_it_cer";
                    break;

                case "pdd-virtasl.rmmg.rsr.rupar.telbelia.it":
                    fileNameCer = "pdd_virtasl_rmmg_rsr_rupar_telbelia_it_cer_new";
                    break;

                case "misr-coll.sanita.regione.rsr.rupar.telbelia.it":
                    fileNameCer = "misr-coll_sanita_regione_rsr_rupar_telbelia_it_cer";
                    break;

                case "pddasl-preprod.sanita.regione.rsr.rupar.telbelia.it":
                    fileNameCer = "pddasl-preprod_sanita_regione_rsr_rupar_telbelia_it_cer";
                    break;
            }
            // The resource is looked up as "PridaLix." plus the name chosen above. A missing
            // resource gives a null stream, which leads to the exception at the end.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PridaLix." + fileNameCer))
            {
                if (stream != null)
                {
                    // Reads the whole resource in one Read call into a buffer sized from the
                    // stream length, then parses the bytes as a certificate.
                    byte[] buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, buffer.Length);
                    oCert = new X509Certificate2(buffer);
                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("RecuperaCertificatoServizio", string.Format("Certificato recuperato: {0}Valido dal:{2}{0}Valido al:{3}", new object[]
                    {
                        Environment.NewLine,
                        "",
                        oCert.NotBefore.ToShortDateString(),
                        oCert.NotAfter.ToShortDateString()
                    }), Eu.Teltaza.MilleCommons.Beans.LogLevel.MIN);
                    return oCert;
                }
                throw new Exception("Certificato del servizio non trovato");
            }
        }

        private static Uri GetServiceUri()
        {
            Uri uri;
            // The endpoint is read from PridaLix.dll.config in the application path, not from
            // the host's own config. The address is then adapted to ProvinciaAsl, so
            // initialisation must run first.
            Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap
            {
                ExeConfigFilename = Utility.AppPath() + "\\PridaLix.dll.config"
            }, ConfigurationUserLevel.None);
            using (ConfigurationChannelFactory<IDocumentService.IDocument> configurationChannelFactory = new ConfigurationChannelFactory<IDocumentService.IDocument>("IDocumentPort", configuration, null))
            {
                uri = new Uri(Utility.GetEndpointUrl(configurationChannelFactory.Endpoint.Address.Uri.ToString(), ProvinciaAsl));
            }
            return uri;
        }

        /// <summary>
        /// Recupera il certificato relativo al servizio separatamente dal certificato dell'operatore. di certificati dovranno avere nomi uguali ai sequenti (compresi di estensione)
        /// pddasl-coll.rmmg.rsr.rupar.telbelia.it.cer (PROXY/PRODUZIONE)
        /// pdd-asl-test.rmmg.rsr.rupar.telbelia.it.cer (COLLAUDO)
        /// 
        /// </summary>
        /// <returns></returns>
        internal static X509Certificate2 RecuperaCertificatoServizioDaCartella(string subject)
        {
            // "cert" is a relative path, so it resolves against the process's current working
            // directory.
            if (!Directory.Exists("cert"))
            {
                return null;
            }
            string[] certificateFiles = Directory.GetFiles("cert", "*.cer");
            X509Certificate2 x509Certificate = null;
            string chosenPath = string.Empty;
            string[] candidates = certificateFiles;
            // Each .cer file is imported in turn. The empty catch skips files that fail to load or
            // parse.
            for (int i = 0; i < candidates.Length; i++)
            {
                string certificatePath = candidates[i];
                try
                {
                    X509Certificate2 x509Certificate2 = new X509Certificate2();
                    x509Certificate2.Import(certificatePath);
                    // A certificate qualifies when its subject contains the given host and the
                    // current time lies between NotBefore and NotAfter, both inclusive.
                    if (x509Certificate2.Subject.Contains(subject) && x509Certificate2.NotAfter.CompareTo(DateTime.Now) >= 0 && x509Certificate2.NotBefore.CompareTo(DateTime.Now) <= 0)
                    {
                        // Among qualifying certificates, the one expiring soonest wins. With one
                        // ending in 100 days and another in 30, the 30-day one replaces the first
                        // whatever the file order.
                        if (x509Certificate == null)
                        {
                            x509Certificate = x509Certificate2;
                            chosenPath = certificatePath;
                        }
                        else if (x509Certificate.NotAfter.Subtract(DateTime.Now).TotalMinutes > x509Certificate2.NotAfter.Subtract(DateTime.Now).TotalMinutes)
                        {
                            x509Certificate = x509Certificate2;
                            chosenPath = certificatePath;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // Logs the chosen path and validity only on success. Null is returned when the folder
            // is missing or no file qualifies.
            if (x509Certificate != null)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("RecuperaCertificatoServizioDaCartella", string.Format("Certificato recuperato da file : {0}{1}{0}Valido dal:{2}{0}Valido al:{3}", new object[]
                {
                    Environment.NewLine,
                    chosenPath,
                    x509Certificate.NotBefore.ToShortDateString(),
                    x509Certificate.NotAfter.ToShortDateString()
                }), Eu.Teltaza.MilleCommons.Beans.LogLevel.MIN);
            }
            return x509Certificate;
        }

        /// <summary>
        /// Recupera i dati per l'operatore inizializzato. Se i dati sono salvati in locale viene utilizzata una cache
        /// </summary>
        internal void SetDatiOperatore()
        {
            try
            {
                // Cache files live under the relative NORVATEC\SIST folder and are named after the
                // fiscal code: code C gives C_ruolo.tmp and C_struttura.tmp.
                if (new FileInfo("NORVATEC\\SIST\\" + CodiceFiscaleOperatore + "_ruolo.tmp").Exists)
                {
                    this.RuoloIstituzionaleOperatore = System.IO.File.ReadAllText("NORVATEC\\SIST\\" + CodiceFiscaleOperatore + "_ruolo.tmp");
                }

                if (new FileInfo("NORVATEC\\SIST\\" + CodiceFiscaleOperatore + "_struttura.tmp").Exists)
                {
                    this.StrutturaOperatore = System.IO.File.ReadAllText("NORVATEC\\SIST\\" + CodiceFiscaleOperatore + "_struttura.tmp");
                }

                // The service is queried when either cached value is missing or blank, and its
                // answer then replaces both values.
                if (string.IsNullOrWhiteSpace(this.RuoloIstituzionaleOperatore) || string.IsNullOrWhiteSpace(this.StrutturaOperatore))
                {
                    // Keeps only the first assignment whose role code is RIS000043 and ignores any
                    // other roles the operator holds.
                    PridaLix.ServiceConnector.AAAServiceNew.incarico incarico = this.Servizi.GetRuoliStruttureOperatore().Where(r => r.codRuoloIstituzionale == "RIS000043").FirstOrDefault();
                    this.RuoloIstituzionaleOperatore = incarico.codRuoloIstituzionale;
                    this.StrutturaOperatore = incarico.codStruttura;

                    // Both files are written only when both values are non-blank, so a partial
                    // answer never reaches the cache.
                    if (!string.IsNullOrWhiteSpace(this.RuoloIstituzionaleOperatore) && !string.IsNullOrWhiteSpace(this.StrutturaOperatore))
                    {
                        System.IO.File.WriteAllText(string.Format("{0}{1}_ruolo.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore), this.RuoloIstituzionaleOperatore);
                        System.IO.File.WriteAllText(string.Format("{0}{1}_struttura.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore), this.StrutturaOperatore);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including in the service call, falls back to whatever cache files
                // exist. When none exist, the values stay as they were.
                if (new FileInfo(string.Format("{0}{1}_ruolo.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore)).Exists)
                {
                    this.RuoloIstituzionaleOperatore = System.IO.File.ReadAllText(string.Format("{0}{1}_ruolo.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore));
                }

                if (new FileInfo(string.Format("{0}{1}_struttura.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore)).Exists)
                {
                    this.StrutturaOperatore = System.IO.File.ReadAllText(string.Format("{0}{1}_struttura.tmp", "NORVATEC\\SIST\\", CodiceFiscaleOperatore));
                }
            }
        }

        /// <summary>
        /// Valorizza sull'oggetto passato codice fiscale, struttura e ruolo istituzionale dell'operatore
        /// </summary>
        /// <param name="operatore"></param>
        internal void GetDatiOperatore<T>(ref T operatore)
        {
            // Reloads only when both role and structure are blank. One non-blank value is enough
            // to skip reloading.
            if (string.IsNullOrWhiteSpace(this.RuoloIstituzionaleOperatore) && string.IsNullOrWhiteSpace(this.StrutturaOperatore))
            {
                SetDatiOperatore();
            }

            // Bound at run time. The object must expose codiceFiscale, codStruttura and
            // ruoloIstituzionale assignable from string, or the runtime binder throws.
            dynamic datiOperatore = operatore;
            datiOperatore.codiceFiscale = CodiceFiscaleOperatore;
            datiOperatore.codStruttura = StrutturaOperatore;
            datiOperatore.ruoloIstituzionale = RuoloIstituzionaleOperatore;
        }

        /// <summary>
        /// Recupera i dati necessari alle chiamate secondo il seguente tracciato
        ///  < applicazione >
        /// < nome > [NOME APPLICAZIONE] </ nome >
        /// < produttore > [NOME PRODUTTORE] </ produttore >
        /// < versione > [VERSIONE APPLICAZIONE] </ versione >
        /// < created > [DATATIME IN FORMATO UTC] </ created >
        /// < nonce > [VALORE CASUALE PER LA FUNZIONE DI HASH] </ nonce >
        /// < applDigest > [FUNZIONE DI HASH CON ALGORITMO SHA-1(nonce + created + codice_applicazione) ] </ applDigest >
        /// </ applicazione >
        /// </summary>
        /// <param name="applicazione"></param>
        internal void GetDatiApplicazione<T>(ref T applicazione)
        {
            // A GUID string without dashes has 32 hex digits. The first 20 form the nonce, so each
            // call gets a fresh value.
            _staticNonce = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);
            DateTime now = DateTime.Now;
            now = now.ToUniversalTime();
            // UTC time to the second with a literal Z suffix, following the pattern
            // yyyy-MM-ddTHH:mm:ssZ.
            _staticCreated = now.ToString("yyyy-MM-ddTHH:mm:ssZ");
            // The digest input joins nonce, created and application code with no separators. It is
            // encoded as ASCII, hashed with SHA-1 and sent as Base64.
            string s = string.Format("{0}{1}{2}", _staticNonce, _staticCreated, CodiceApplicazione);
            using (SHA1CryptoServiceProvider sha1CryptoServiceProvider = new SHA1CryptoServiceProvider())
            {
                _staticDigest = Convert.ToBase64String(sha1CryptoServiceProvider.ComputeHash(Encoding.ASCII.GetBytes(s)));
            }
            // The same run-time binding rule applies: T must have assignable members created,
            // nome, nonce, produttore, versione and applDigest.
            dynamic datiApplicazione = applicazione;
            datiApplicazione.created = _staticCreated;
            datiApplicazione.nome = NomeApplicazione;
            datiApplicazione.nonce = _staticNonce;
            datiApplicazione.produttore = ProduttoreApplicazione;
            datiApplicazione.versione = VersioneApplicazione;
            datiApplicazione.applDigest = _staticDigest;
        }

        /// <summary>
        /// Setta l'identificazione dell'applicativo
        /// </summary>
        /// <param name="nomeApp"></param>
        /// <param name="produttoreApp"></param>
        /// <param name="versioneApp"></param>
        internal void SetDatiApplicativo(string nomeApp, string produttoreApp, string versioneApp, string codiceApp)
        {
            // InizializzaPridaLix calls this with fixed values. These four fields feed every
            // header that GetDatiApplicazione builds.
            NomeApplicazione = nomeApp;
            ProduttoreApplicazione = produttoreApp;
            VersioneApplicazione = versioneApp;
            CodiceApplicazione = codiceApp;
        }

        private static string getCertificatoFirma(string codFis)
        {
            string result = string.Empty;
            string certificatoFirma;
            // Returns an empty string both when the signing cache file is missing and when reading
            // it fails.
            if (new FileInfo("NORVATEC\\SIST\\" + codFis + "_firma.tmp").Exists)
            {
                try
                {
                    certificatoFirma = System.IO.File.ReadAllText("NORVATEC\\SIST\\" + codFis + "_firma.tmp");
                }
                catch (Exception)
                {
                    certificatoFirma = string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
            return certificatoFirma;
        }

        public static byte[] firmaCDA2(byte[] hl7)
        {
            try
            {
                // The CDA goes to SistHelper.NotificaEvento as Base64 with the SIST_FIRMA event.
                // The reply is decoded from Base64 as the signed document.
                string model = SistHelper.NotificaEvento("SIST_FIRMA", Convert.ToBase64String(hl7), "", 10000);
                // An empty reply counts as an error only for non-empty input. Empty input with an
                // empty reply returns an empty array, because Convert.FromBase64String of "" is
                // empty.
                if (hl7.Length != 0 && string.IsNullOrEmpty(model))
                {
                    throw new Exception("SIGN_ERROR");
                }
                return Convert.FromBase64String(model);


            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        private string TelbeliaServiceConnector_Firma(string cda)
        {
            try
            {
                // Double-checked locking: the connector assembly is loaded and instantiated once,
                // from the SistConnector folder under the application base directory.
                if (_telbeliaServiceInstance == null)
                {
                    lock (_telbeliaLock)
                    {
                        if (_telbeliaServiceInstance == null)
                        {
                            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SistConnector", "PridaLix.ServiceConnector.dll");

                            _telbeliaAssembly = Assembly.LoadFrom(path);

                            // Found by reflection. The DLL must define this type with a public
                            // parameterless constructor and a public instance Firma method that
                            // takes one string.
                            Type telbeliaType = _telbeliaAssembly.GetType("PridaLix.ServiceConnector");
                            if (telbeliaType == null)
                                throw new Exception("Tipo 'PridaLix.ServiceConnector' non trovato nella DLL.");

                            _telbeliaServiceInstance = Activator.CreateInstance(telbeliaType);

                            _telbeliaMethod = telbeliaType.GetMethod(
                                "Firma",
                                BindingFlags.Instance | BindingFlags.Public);
                            if (_telbeliaMethod == null)
                                throw new Exception("Metodo 'GetSerializedResult' non trovato.");
                        }
                    }
                }

                // Invoca il metodo sul proxy
                var result = _telbeliaMethod.Invoke(_telbeliaServiceInstance, new object[] { cda });
                // A null or non-string result becomes an empty string.
                return result as string ?? string.Empty;
            }
            catch (Exception)
            {
                
            }
            // Any exception while loading or invoking is swallowed, so callers also receive an
            // empty string in that case.
            return string.Empty;
        }

        public static byte[] SignCda(string cda)
        {
            string cdaXml = string.Empty;
            cdaXml = cda;

            // The unsigned XML is logged before signing, under ProjectId, as an .xml request.
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(cdaXml, ProjectId, "Prescrizione_CDA2", ".xml", false);
            // Encoded as UTF-8 bytes, which firmaCDA2 wraps in Base64 before sending.
            return Main.firmaCDA2(Encoding.UTF8.GetBytes(cdaXml));
        }

        /// <summary>
        /// Applica le trasformazioni e restituisce l'XML del documento cda
        /// </summary>
        /// <param name="publImpegnativa"></param>
        /// <param name="nre"></param>
        /// <param name="medicoNome"></param>
        /// <param name="medicoCognome"></param>
        /// <param name="medicoAsl"></param>
        /// <param name="medicoRegione"></param>
        /// <returns></returns>
        public static string CreaCda(string publImpegnativa, string nre,string codiceAutenticazione, string maggiorTutela, string medicoNome, string medicoCognome, string medicoAsl, string medicoRegione, bool isNSSN, string base64Pdf = null, string protocollotransazione = null)
        {
            // maggiorTutela must be non-null. "true" in any letter case gives V and every other
            // value gives N; the result is written into the tutela element under the document
            // element.
            if (maggiorTutela.ToLower() == "true")
                maggiorTutela = "V";
            else
                maggiorTutela = "N";
            publImpegnativa = MilleUtils.SetValue(publImpegnativa, MilleUtils.DocumentElement(publImpegnativa) + "/Elenco_impegnative/IMPEGNATIVA/SIST/tutela", maggiorTutela);

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(publImpegnativa);
            // This check runs after the tutela update. A missing Elenco_impegnative node means the
            // prescription was removed before sending.
            XmlNode xmlNode = xmlDocument.SelectSingleNode("//Publ_Impegnativa/Elenco_impegnative");

           
            if (xmlNode == null)
            {
                throw new Exception("Prescrizione eliminata in cartella clinica prima dell'invio al progetto SIST.");
            }

            
           

            XmlNode xmlNode2 = xmlNode.SelectSingleNode("IMPEGNATIVA");
            // These paths start with //, so they search the whole document, not just the nodes
            // below xmlNode.
            XmlNode xmlNode3 = xmlNode.SelectSingleNode("//Publ_Impegnativa/Elenco_pazienti/PAZIENTE/PERSONA/codice_fiscale");
            XmlNode xmlNode4 = xmlNode.SelectSingleNode("//Publ_Impegnativa/Elenco_pazienti/PAZIENTE/PERSONA/TEAM/numero_tessera");
            // The patient needs a fiscal code or a card number. When both are missing, the
            // exception text is RETRY, a newline and then the full XML.
            if (xmlNode3 == null || string.IsNullOrEmpty(xmlNode3.InnerText))
            {
                if (xmlNode4 == null || string.IsNullOrEmpty(xmlNode4.InnerText))
                {
                    throw new Exception("RETRY\n" + publImpegnativa);
                }
            }
            // Only the part before the first dash is kept, so "A1B2-3" becomes "A1B2". Without a
            // dash, nre is used unchanged.
            if (nre.Contains("-"))
            {
                string[] nreParts = nre.Split(new char[] { '-' });
                nre = nreParts[0].ToString();
            }
            // The IMPEGNATIVA element must already carry an id_aggiuntivo attribute for this
            // assignment to succeed.
            xmlNode2.Attributes["id_aggiuntivo"].Value = nre;
            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("id_autenticazione");
            // id_autenticazione falls back to the shortened NRE when no authentication code is
            // given.
            if (!string.IsNullOrEmpty(codiceAutenticazione))
            {
                xmlAttribute.Value = codiceAutenticazione;
            }
            else
            {
                xmlAttribute.Value = nre;
            }

            xmlNode2.Attributes.Append(xmlAttribute);
            // Re-parsed into an XDocument, whose serialized text becomes the input to the first
            // transform.
            XDocument iml = XDocument.Parse(xmlDocument.InnerXml);
            string resource = DAO.Millewin.ManagerProxy.getInstance().XsltManager.getResource("MW_PUBL_IMPEGNATIVA_to_CDA2_telbelia.xsl");
            // Placeholders are plain text substitutions in the stylesheet source. A null value,
            // such as the default base64Pdf, removes its placeholder, because String.Replace with
            // null deletes the matches.
            resource = resource.Replace("#COGNOME_MEDICO#", medicoCognome);
            resource = resource.Replace("#NOME_MEDICO#", medicoNome);
            resource = resource.Replace("#CODICE_REGIONE#", medicoRegione);
            resource = resource.Replace("#CODICE_ASL#", medicoAsl);
            resource = resource.Replace("#NonSSN#", isNSSN ? "si" : "no");
            resource = resource.Replace("#PDF#", base64Pdf);
            resource = resource.Replace("#PROTOCOLLO#", protocollotransazione);

            var resource1 = DAO.Millewin.ManagerProxy.getInstance().XsltManager.getResource("MW_RICHIESTE_to_ACCERTAMENTI.xsl");
            // Runs two passes. The inner transform applies the accertamenti stylesheet, and the
            // prepared CDA stylesheet then transforms its output, both through the same
            // XmlResolver.
            return MilleUtils.TransformXml(MilleUtils.TransformXml(iml.ToString(), resource1, DAO.Millewin.ManagerProxy.getInstance().XmlResolver), resource, DAO.Millewin.ManagerProxy.getInstance().XmlResolver);
        }
    }
}
