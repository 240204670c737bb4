// Client proxy of the FSE-INI SOAP service fseRicercaDocumenti (namespace http://fseservices.ini.it/), in place of
// the one Visual Studio generated from the service's WSDL (not in the repo): only the operation and
// the fields 005_FSEINI Core calls. Document/literal SOAP 1.1 over System.Web.Services.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace FSEINI.fseRicercaDocumenti
{
    [WebServiceBinding(Name = "fseRicercaDocumentiSoapBinding", Namespace = "http://fseservices.ini.it/")]
    public class fseRicercaDocumenti : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://fseservices.ini.it/ricercaDocumenti", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("RicercaDocumentiRicevuta", Namespace = "http://fseservices.ini.it/")]
        public RicercaDocumentiRicevuta ricercaDocumenti([XmlElement("RicercaDocumentiRichiesta", Namespace = "http://fseservices.ini.it/")] RicercaDocumentiRichiesta richiesta)
        {
            return (RicercaDocumentiRicevuta)Invoke("ricercaDocumenti", new object[] { richiesta })[0];
        }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class RicercaDocumentiRichiesta
    {
        public string IdentificativoUtente { get; set; }
        public string pinCode { get; set; }
        public string IdentificativoOrganizzazione { get; set; }
        public string RuoloUtente { get; set; }
        public string ContestoOperativo { get; set; }
        public string PresaInCarico { get; set; }
        public string IdentificativoAssistito { get; set; }
        public string DataRicercaDA { get; set; }
        public string DataRicercaA { get; set; }
        public string IdentificativoApplicativoRichiedente { get; set; }
        public string FornitoreApplicativoRichiedente { get; set; }
        public string VersioneApplicativoRichiedente { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class RicercaDocumentiRicevuta
    {
        public string Esito { get; set; }
        [XmlElement("Metadato")]
        public metadatoType[] Metadato { get; set; }
        [XmlElement("ElencoErrori")]
        public erroreType[] ElencoErrori { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class metadatoType
    {
        public string TipologiaDocumentoAlto { get; set; }
        public string TipologiaDocumentoMedio { get; set; }
        public string TipologiaDocumentoBasso { get; set; }
        public string TipologiaStrutturaProdDoc { get; set; }
        public string TipoMime { get; set; }
        public string IdentificativoUnivocoDocumento { get; set; }
        public string IdentificativoDocumento { get; set; }
        public string IdentificativoRepository { get; set; }
        public string IdentificativoOrgDoc { get; set; }
        public string DataInizioPrestazione { get; set; }
        public string IstituzioneAutore { get; set; }
        public string CodiceFiscaleAutore { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class erroreType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
    }
}
