// The Lanvedor MEDIR services library, written from its callers (GartaVo and the MEDIR queue
// plug-in 217): the operator's smart-card login, the six regional service clients on the address of
// the "mw_gate" regional option MEDIR_url (region 200), XML signing of documents, the prescription CDA
// of a queue row, and the document id (IUD) of a paper prescription.
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.ServiceModel;
using System.Xml;
using Beans.Commons;
using DAO.Millewin;

namespace Elvetia.Lanvedor.Services
{
    public class Main
    {
        public const string ServicesNamespace = "urn:medir:services:1.0";

        public static string CodiceFiscaleOperatore { get; private set; }

        public PatientIdentityReference.PatientIdentityClient patientIdentityService;
        public DocumentRegistryReference.DocumentRegistryClient documentRegistryService;
        public DocumentRepositoryReference.DocumentRepositoryClient documentRepositoryService;
        public PersonnelManagementReference.PersonnelManagementClient personnelManagementService;
        public SubscriptionManagerReference.SubscriptionManagerClient subscriptionManager;
        public NotificationBrokerReference.NotificationBrokerClient notificationBroker;

        public Main()
        {
            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MEDIR_url", "200");
            if (string.IsNullOrWhiteSpace(url))
                throw new Exception("Indirizzo dei servizi MEDIR (MEDIR_url) non configurato.");
            url = url.TrimEnd('/') + "/";
            var binding = new BasicHttpBinding(url.StartsWith("https") ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
            patientIdentityService = new PatientIdentityReference.PatientIdentityClient(binding, new EndpointAddress(url + "PatientIdentity"));
            documentRegistryService = new DocumentRegistryReference.DocumentRegistryClient(binding, new EndpointAddress(url + "DocumentRegistry"));
            documentRepositoryService = new DocumentRepositoryReference.DocumentRepositoryClient(binding, new EndpointAddress(url + "DocumentRepository"));
            personnelManagementService = new PersonnelManagementReference.PersonnelManagementClient(binding, new EndpointAddress(url + "PersonnelManagement"));
            subscriptionManager = new SubscriptionManagerReference.SubscriptionManagerClient(binding, new EndpointAddress(url + "SubscriptionManager"));
            notificationBroker = new NotificationBrokerReference.NotificationBrokerClient(binding, new EndpointAddress(url + "NotificationBroker"));
        }

        /// <summary>
        /// Reads the operator's smart card (authentication and, if asked, signature certificate) and
        /// returns the card data the smart-card manager gives.
        /// </summary>
        public static string InizializzaLanvedorServices(string codiceFiscaleOperatore, string codiceAsl, bool caricaAncheCertificatoDiFirma, string pinCertificato, string projectId)
        {
            string cardData = SmartcardCertificateManager.InizializzaSmartcard(projectId ?? "LANVEDOR", codiceFiscaleOperatore, codiceAsl, caricaAncheCertificatoDiFirma, pinCertificato);
            CodiceFiscaleOperatore = codiceFiscaleOperatore;
            return cardData;
        }

        /// <summary>
        /// Enveloped XML signature of the document with the certificate's key. The Signature goes into
        /// the first element named tagContainerForSignature (the root when empty), after its child
        /// named insertAfterTag when one is given.
        /// </summary>
        public string SignDocument(string documento, X509Certificate2 certificato, string tagContainerForSignature, string insertAfterTag = null)
        {
            if (certificato == null || !certificato.HasPrivateKey)
                throw new Exception("Certificato di firma non disponibile.");
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(documento);
            XmlElement container = string.IsNullOrEmpty(tagContainerForSignature) ? doc.DocumentElement
                : doc.GetElementsByTagName("*").Cast<XmlElement>().FirstOrDefault(e => e.LocalName == tagContainerForSignature) ?? throw new Exception("Elemento " + tagContainerForSignature + " non trovato.");
            var signedXml = new SignedXml(doc) { SigningKey = certificato.PrivateKey };
            var reference = new Reference(string.Empty);
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);
            signedXml.KeyInfo = new KeyInfo();
            signedXml.KeyInfo.AddClause(new KeyInfoX509Data(certificato));
            signedXml.ComputeSignature();
            XmlElement signature = (XmlElement)doc.ImportNode(signedXml.GetXml(), true);
            XmlNode after = string.IsNullOrEmpty(insertAfterTag) ? null : container.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == insertAfterTag);
            if (after != null)
                container.InsertAfter(signature, after);
            else
                container.AppendChild(signature);
            return doc.OuterXml;
        }
    }

    public static class Utility
    {
        public static X509Certificate2 GetCertificateWithSerialNumber(string serialNumber)
        {
            return Elvetia.Security.CertificateManager.GetCertificateWithSerialNumber(serialNumber);
        }

        /// <summary>
        /// The prescription CDA of a queue row: the host's published prescription for the row's patient
        /// and prescription (IdAssistitoMw, IdImpegnativaMw) through the project's stylesheet, named as the
        /// gates name theirs (MW_PUBL_IMPEGNATIVA_to_DEMAT_LANVEDOR).
        /// </summary>
        public static string CreaCDA(string dataSend, Elvetia.Millewin.Contract.IMillewin millewin)
        {
            var parametri = Beans.Commons.QueueParameterExtensionMethods.DecodeParameters(dataSend);
            string publImpegnativa = millewin.GeneraPublImpegnativaString(parametri.GetParameter("IdAssistitoMw"), parametri.GetParameter("IdImpegnativaMw"));
            return Eu.Teltaza.MilleCommons.Utility.MilleUtils.TransformXml(publImpegnativa, Eu.Teltaza.MilleCommons.Utility.MilleUtils.GetXsl("MW_PUBL_IMPEGNATIVA_to_DEMAT_LANVEDOR"));
        }
    }

    /// <summary>
    /// The document id (IUD) a doctor gives a paper prescription: the doctor's regional code, the
    /// time to the hundredth of a second and a check digit (sum of the digits before it, modulo 10).
    /// </summary>
    public static class GestioneIUD
    {
        public static string GeneraIUD(string codiceRegionaleMedico)
        {
            string iud = codiceRegionaleMedico + DateTime.Now.ToString("yyMMddHHmmssff");
            return iud + CheckDigit(iud);
        }

        public static bool checkValidity(string iud)
        {
            return !string.IsNullOrEmpty(iud) && iud.Length > 14 && iud.All(char.IsDigit) && CheckDigit(iud.Substring(0, iud.Length - 1)) == iud[iud.Length - 1];
        }

        private static char CheckDigit(string digits)
        {
            return (char)('0' + digits.Where(char.IsDigit).Sum(c => c - '0') % 10);
        }
    }
}

// Imported by GartaVo; the send-outcome records it reads are ElencoEsitoRicetteRecord beside it.
namespace LanvedorServicesClient.EsitoRicette { }
