// Client proxy of the FSE-INI SOAP service fseRecuperoInformativa (namespace http://fseservices.ini.it/), in place of
// the one Visual Studio generated from the service's WSDL (not in the repo): only the operation and
// the fields 005_FSEINI Core calls. Document/literal SOAP 1.1 over System.Web.Services.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace FSEINI.fseRecuperoInformativa
{
    [WebServiceBinding(Name = "fseRecuperoInformativaSoapBinding", Namespace = "http://fseservices.ini.it/")]
    public class fseRecuperoInformativa : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://fseservices.ini.it/recuperoInformativa", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("RecuperoInformativaRicevuta", Namespace = "http://fseservices.ini.it/")]
        public RecuperoInformativaRicevuta recuperoInformativa([XmlElement("RecuperoInformativaRichiesta", Namespace = "http://fseservices.ini.it/")] RecuperoInformativaRichiesta richiesta)
        {
            return (RecuperoInformativaRicevuta)Invoke("recuperoInformativa", new object[] { richiesta })[0];
        }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class RecuperoInformativaRichiesta
    {
        public string IdentificativoUtente { get; set; }
        public string pinCode { get; set; }
        public string IdentificativoOrganizzazione { get; set; }
        public string RuoloUtente { get; set; }
        public string TipoAttivita { get; set; }
        public string IdentificativoInformativa { get; set; }
        [XmlElement("OpzioniRequest")]
        public opzioniType[] OpzioniRequest { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class RecuperoInformativaRicevuta
    {
        public string Esito { get; set; }
        public string IdentificativoInformativa { get; set; }
        public byte[] Informativa { get; set; }
        public byte[] Modulistica { get; set; }
        [XmlElement("ElencoErrori")]
        public erroreType[] ElencoErrori { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class opzioniType
    {
        public string chiave { get; set; }
        public string valore { get; set; }
        public string tipo { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class erroreType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
    }
}
