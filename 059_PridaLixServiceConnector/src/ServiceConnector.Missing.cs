// Members of ServiceConnector that its callers use and the repo lacks: certificate set-up for Init,
// the SIST_FIRMA and SIST_GetPrescrizioniIdentificate handlers, and the SAML signing of raw SOAP
// requests (SendSoap). Written from their callers and the helpers beside them.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Xml;
using static PridaLix.ServiceConnector.SamlAssertion;

namespace PridaLix.ServiceConnector
{
    public partial class ServiceConnector
    {
        /// <summary>
        /// Loads the operator's authentication and signing certificates from the serial numbers kept
        /// in NORVATEC\SIST\&lt;fiscal code&gt;_aut.tmp / _firma.tmp; with no stored choice the user
        /// picks them first (Utility.ImpostaCertificati). The service certificate comes from the
        /// configured endpoint.
        /// </summary>
        private void ImpostaCertificati()
        {
            string autFile = @"NORVATEC\SIST\" + CodiceFiscaleOperatore + "_aut.tmp";
            string firmaFile = @"NORVATEC\SIST\" + CodiceFiscaleOperatore + "_firma.tmp";
            if (!File.Exists(autFile) || !File.Exists(firmaFile))
                Utility.ImpostaCertificati(CodiceFiscaleOperatore);

            CertificatoDiAutenticazione = Utility.GetCertificateWithSerialNumber(File.ReadAllText(autFile).Trim());
            CertificatoDiFirma = Utility.GetCertificateWithSerialNumber(File.ReadAllText(firmaFile).Trim());
            CertificatoDiServizio = RecuperaCertificatoServizio();
        }

        /// <summary>SIST_FIRMA: dati is the document in Base64; the answer is the signature in Base64.</summary>
        public string Firma(string dati)
        {
            byte[] signature = Sicurezza.SignWithBit4Opki(Convert.FromBase64String(dati), pin);
            return signature == null ? string.Empty : Convert.ToBase64String(signature);
        }

        /// <summary>SIST_GetPrescrizioniIdentificate: request carries CodiceFiscale, DataDal, DataAl (dd/MM/yyyy).</summary>
        public CVPServiceDemat.prescrizioniIdentificateResponse getPrescrizioniIdentificate(dynamic request)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => i == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            using (var factory = new ConfigurationChannelFactory<CVPServiceDemat.CVP>("CVPPort", SistConfiguration, null))
            {
                factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                factory.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), factory.Endpoint.Address.Identity);
                if (Utility.IsGateDebugging())
                    factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                var datiOperatore = new CVPServiceDemat.datiOperatore();
                GetDatiOperatore(ref datiOperatore);
                var datiApplicativo = new CVPServiceDemat.datiApplicativo();
                GetDatiApplicazione(ref datiApplicativo);

                CVPServiceDemat.CVP proxy = factory.CreateChannel();
                try
                {
                    return proxy.getPrescrizioniIdentificate(datiOperatore, datiApplicativo, null, (string)request.CodiceFiscale, CodiceRegionaleMedico,
                        null, null, (string)request.DataDal, (string)request.DataAl, null, null, VersioneServizi);
                }
                catch (Exception)
                {
                    factory.Abort();
                    throw;
                }
                finally
                {
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Puts the applicative and identity SAML assertions in a WS-Security header of the SOAP
        /// envelope and signs the body with the authentication certificate; returns the envelope text.
        /// </summary>
        private string AddSamlToMessageAndSign(string soapMessage, AssertionAttributes assertionAttributes, string action)
        {
            const string wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
            const string wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(soapMessage);
            var envelope = doc.DocumentElement;
            string soapNs = envelope.NamespaceURI;
            var header = envelope.GetElementsByTagName("Header", soapNs).Count > 0
                ? (XmlElement)envelope.GetElementsByTagName("Header", soapNs)[0]
                : (XmlElement)envelope.PrependChild(doc.CreateElement(envelope.Prefix, "Header", soapNs));
            var body = (XmlElement)envelope.GetElementsByTagName("Body", soapNs)[0];

            var security = doc.CreateElement("wsse", "Security", wsse);
            header.AppendChild(security);
            if (!string.IsNullOrEmpty(action))
            {
                var actionNode = doc.CreateElement("Action", "http://www.w3.org/2005/08/addressing");
                actionNode.InnerText = action;
                header.AppendChild(actionNode);
            }
            foreach (var assertion in new[] { Assertion.CreateApplicativeAssertion(assertionAttributes), Assertion.CreateIdentityAssertion(assertionAttributes.OperatorId) })
            {
                var frag = new XmlDocument();
                frag.LoadXml(assertion);
                security.AppendChild(doc.ImportNode(frag.DocumentElement, true));
            }

            if (CertificatoDiAutenticazione != null && CertificatoDiAutenticazione.HasPrivateKey)
            {
                if (!body.HasAttribute("Id", wsu))
                    body.SetAttribute("Id", wsu, "Body");
                var signed = new SignedXmlWithId(doc) { SigningKey = CertificatoDiAutenticazione.PrivateKey };
                signed.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
                var reference = new Reference("#" + body.GetAttribute("Id", wsu));
                reference.AddTransform(new XmlDsigExcC14NTransform());
                signed.AddReference(reference);
                var keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(CertificatoDiAutenticazione));
                signed.KeyInfo = keyInfo;
                signed.ComputeSignature();
                security.AppendChild(doc.ImportNode(signed.GetXml(), true));
            }
            return doc.OuterXml;
        }
    }
}
