using System;
using System.Security;
using System.Text;
using System.Xml;

namespace FSEINI
{
    public partial class Core
    {
        /// <summary>
        /// The request fields of the ComunicazioneMetadati SOAP body, taken from the host's
        /// Parameters: each one written only when the host gave a value.
        /// </summary>
        private string WriteIfRatherThanNone(string xmlRequest)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlRequest);
            XmlNode parameters = xmlDoc.SelectSingleNode("//Parameters");
            var sb = new StringBuilder();
            foreach (var field in new[] { ("username", "IdentificativoUtente"), ("pinCode", "pinCode"), ("identificativoOrganizzazione", "IdentificativoOrganizzazione"), ("codiceSoggettoOperante", "CodiceSoggettoOperante"), ("tesseraSanitaria", "IdentificativoAssistito") })
            {
                string value = parameters?[field.Item1]?.InnerText;
                if (!string.IsNullOrEmpty(value))
                {
                    sb.Append("<").Append(field.Item2).Append(">").Append(SecurityElement.Escape(value)).Append("</").Append(field.Item2).Append(">");
                }
            }
            return sb.ToString();
        }
    }
}
