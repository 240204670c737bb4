using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;
using DAO.Millewin;
using GarroRex.InvioDematDogeServiceReference;
using System.Xml;
using System.Xml.Serialization;
using DAO_BASE;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Utility.SoapClient;

namespace GarroRex
{
    public partial class GarroRex
    {
        // Added: the identity provider's fault codes the SSN send tells apart, the project under which a
        // forced (debug) exchange is looked up, and the data set version a deprecated one is reset to.
        private const string c_INVALID_SAML_REQUEST = "INVALID_SAML_REQUEST";
        private const string c_EXPIRED_OR_BLOCKED_PASSWORD = "EXPIRED_OR_BLOCKED_PASSWORD";
        private const string c_REVOKED_USER = "REVOKED_USER";
        private const string c_UNEXISTENT_USER = "UNEXISTENT_USER";
        private const string c_UNSUSPENDABLE_USER = "UNSUSPENDABLE_USER";
        private const string c_NOT_TS_SERVICE_USER = "NOT_TS_SERVICE_USER";
        private const string certificateHashThumbPrint = "DOGE";
        private const string DEFAULT_PARAMETER_INVOICINGACTIVITYDATASETVERSION = "2.0.0005.000";

        /// <summary>
        /// Added: the DOGE send request of an external prescription: each request member is read from
        /// the element of the same name (any case) under the root, each DettaglioPrescrizione element
        /// gives a line the same way, and the PIN is encrypted with the service's key (certificate
        /// "8D02"). The prescription type and metadata are not part of the request.
        /// </summary>
        private static InvioPrescrittoRichiesta Serializer(string xmlExternalPrescription, VenetoPrescriptionType prescriptionType, ResponseMetadata responseMetadata, string pincode)
        {
            XElement root = XDocument.Parse(xmlExternalPrescription).Root;
            var request = Fill<InvioPrescrittoRichiesta>(root);
            request.ElencoDettagliPrescrizioni = root.Descendants().Where(e => e.Name.LocalName.Equals("DettaglioPrescrizione", StringComparison.OrdinalIgnoreCase))
                .Select(Fill<dettaglioPrescrizioneType>).ToArray();
            var key = (RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForAsl("8D02", null, null).PublicKey.Key;
            request.pinCode = MilleUtils.EncryptBase64(key, pincode);
            return request;
        }

        private static T Fill<T>(XElement source) where T : new()
        {
            var item = new T();
            foreach (var p in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) || p.PropertyType.IsEnum))
            {
                string value = source.Elements().FirstOrDefault(e => e.Name.LocalName.Equals(p.Name, StringComparison.OrdinalIgnoreCase))?.Value;
                if (!string.IsNullOrEmpty(value))
                    p.SetValue(item, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, value, true) : value);
            }
            return item;
        }

        /// <summary>
        /// Added: the Veneto SAML assertion for the request context the caller names (MilleAuth's
        /// batch two-factor login, DogeCom), with the same settings as the overload without it.
        /// </summary>
        public static SoapSecurityToken GetSamlAssertion_VENETO(string urlToSpendToken, string requestContext, ICredentials credentialsWithProxy,
            string cfIntestatarioCredenzialiSAML, string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration,
            string codiceAslForLoadConfiguration, string codiceOTP = null, LogExFunction delegateLog = null, LogFileFunction delegateLogFile = null,
            string serviceAudience = null)
            => SoapConfigurationManager.GetSamlAssertion("0", requestContext, urlToSpendToken, cfUtenteCorrente, patientId, cfIntestatarioCredenzialiSAML,
                credentialsWithProxy, codiceAslForLoadConfiguration, codiceRegioneForLoadConfiguration, serviceAudience, codiceOTP, delegateLog, delegateLogFile);

        /// <summary>
        /// Added: writes the last request XML of a failed call to log\&lt;region&gt;_&lt;cf&gt;_&lt;time&gt;_&lt;name&gt;.xml
        /// under the application folder, and logs the failure. Nothing is written without XML.
        /// </summary>
        private static void GenerateFile(XmlDocument contentFileXml, string name, Exception ex, string cf, string codRegione)
        {
            log.Error($"[{name}] {ex?.Message}", ex);
            if (contentFileXml == null)
                return;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, $"{codRegione}_{cf}_{DateTime.Now:yyyyMMddHHmmss}_{name}.xml"), contentFileXml.OuterXml);
        }

        /// <summary>
        /// Added: the SOAP 1.1 envelope of a call to the operation: the request serialized inside the
        /// operation element (in the given namespace), with the SAML assertion in the header when there is one.
        /// </summary>
        private static string GetStrRequest<T>(T request, string operation, string samlAssertion, SoapBaseClient client,
            string @namespace = "http://services.millewin.example/ServiceContract")
        {
            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);
            using (var writer = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    new XmlSerializer(typeof(T)).Serialize(xmlWriter, request, ns);
                string body = "<" + operation + " xmlns=\"" + @namespace + "\">" + writer + "</" + operation + ">";
                return client.InsertAuthentication(SoapBaseClient.Envelope(body, SoapVersion.Soap11), samlAssertion);
            }
        }
    }

    /// <summary>Added: the text wrapping the send uses for the service's long messages.</summary>
    internal static class StringExtensions
    {
        /// <summary>The text with a line break after every <paramref name="length"/> characters.</summary>
        internal static string InsertCRLFInString(this string text, int length)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < (text ?? string.Empty).Length; i += length)
                sb.Append(i == 0 ? string.Empty : Environment.NewLine).Append(text.Substring(i, Math.Min(length, text.Length - i)));
            return sb.ToString();
        }
    }
}
