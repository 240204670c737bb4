// Client proxy of the FSE-INI SOAP service fseComunicazioneConsensi (namespace http://fseservices.ini.it/), in place of
// the one Visual Studio generated from the service's WSDL (not in the repo): only the operation and
// the fields 005_FSEINI Core calls. Document/literal SOAP 1.1 over System.Web.Services.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace FSEINI.fseComunicazioneConsensi
{
    [WebServiceBinding(Name = "fseComunicazioneConsensiSoapBinding", Namespace = "http://fseservices.ini.it/")]
    public class fseComunicazioneConsensi : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://fseservices.ini.it/comunicazioneConsensi", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ComunicazioneConsensiRicevuta", Namespace = "http://fseservices.ini.it/")]
        public ComunicazioneConsensiRicevuta comunicazioneConsensi([XmlElement("ComunicazioneConsensiRichiesta", Namespace = "http://fseservices.ini.it/")] ComunicazioneConsensiRichiesta richiesta)
        {
            return (ComunicazioneConsensiRicevuta)Invoke("comunicazioneConsensi", new object[] { richiesta })[0];
        }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class ComunicazioneConsensiRichiesta
    {
        public string IdentificativoUtente { get; set; }
        public string pinCode { get; set; }
        public string IdentificativoOrganizzazione { get; set; }
        public string RuoloUtente { get; set; }
        public string TipoAttivita { get; set; }
        public string ContestoOperativo { get; set; }
        public string PresaInCarico { get; set; }
        public string IdentificativoAssistitoConsenso { get; set; }
        public string IdentificativoAssistitoGenitoreTutore { get; set; }
        public string IdentificativoGenitoreConsenso { get; set; }
        public string IdentificativoInformativa { get; set; }
        [XmlElement("OpzioniRequest")]
        public opzioniType[] OpzioniRequest { get; set; }
        [XmlElement("ListaConsensi")]
        public consensoType[] ListaConsensi { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class ComunicazioneConsensiRicevuta
    {
        public string Esito { get; set; }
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
    public class consensoType
    {
        public string CodiceConsenso { get; set; }
        public string ValoreConsenso { get; set; }
        public string Data { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class erroreType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
    }
}
