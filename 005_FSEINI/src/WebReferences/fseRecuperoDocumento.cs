// Client proxy of the FSE-INI SOAP service fseRecuperoDocumento (namespace http://fseservices.ini.it/), in place of
// the one Visual Studio generated from the service's WSDL (not in the repo): only the operation and
// the fields 005_FSEINI Core calls. Document/literal SOAP 1.1 over System.Web.Services.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace FSEINI.fseRecuperoDocumento
{
    [WebServiceBinding(Name = "fseRecuperoDocumentoSoapBinding", Namespace = "http://fseservices.ini.it/")]
    public class fseRecuperoDocumento : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://fseservices.ini.it/recuperoDocumento", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("RecuperoDocumentoRicevuta", Namespace = "http://fseservices.ini.it/")]
        public RecuperoDocumentoRicevuta recuperoDocumento([XmlElement("RecuperoDocumentoRichiesta", Namespace = "http://fseservices.ini.it/")] RecuperoDocumentoRichiesta richiesta)
        {
            return (RecuperoDocumentoRicevuta)Invoke("recuperoDocumento", new object[] { richiesta })[0];
        }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class RecuperoDocumentoRichiesta
    {
        public string IdentificativoUtente { get; set; }
        public string pinCode { get; set; }
        public string IdentificativoOrganizzazione { get; set; }
        public string RuoloUtente { get; set; }
        public string ContestoOperativo { get; set; }
        public string PresaInCarico { get; set; }
        public string IdentificativoAssistito { get; set; }
        public string IdentificativoDocumento { get; set; }
        public string IdentificativoRepository { get; set; }
        public string IdentificativoOrgDoc { get; set; }
        public string IdentificativoApplicativoRichiedente { get; set; }
        public string FornitoreApplicativoRichiedente { get; set; }
        public string VersioneApplicativoRichiedente { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class RecuperoDocumentoRicevuta
    {
        public string Esito { get; set; }
        public byte[] Documento { get; set; }
        [XmlElement("ElencoErrori")]
        public erroreType[] ElencoErrori { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class erroreType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
    }
}
