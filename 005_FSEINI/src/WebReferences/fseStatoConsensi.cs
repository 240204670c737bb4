// Client proxy of the FSE-INI SOAP service fseStatoConsensi (namespace http://fseservices.ini.it/), in place of
// the one Visual Studio generated from the service's WSDL (not in the repo): only the operation and
// the fields 005_FSEINI Core calls. Document/literal SOAP 1.1 over System.Web.Services.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace FSEINI.fseStatoConsensi
{
    [WebServiceBinding(Name = "fseStatoConsensiSoapBinding", Namespace = "http://fseservices.ini.it/")]
    public class fseStatoConsensi : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://fseservices.ini.it/statoConsensi", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("StatoConsensiRicevuta", Namespace = "http://fseservices.ini.it/")]
        public StatoConsensiRicevuta statoConsensi([XmlElement("StatoConsensiRichiesta", Namespace = "http://fseservices.ini.it/")] StatoConsensiRichiesta richiesta)
        {
            return (StatoConsensiRicevuta)Invoke("statoConsensi", new object[] { richiesta })[0];
        }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class StatoConsensiRichiesta
    {
        public string IdentificativoUtente { get; set; }
        public string pinCode { get; set; }
        public string IdentificativoOrganizzazione { get; set; }
        public string RuoloUtente { get; set; }
        public string TipoAttivita { get; set; }
        public string PresaInCarico { get; set; }
        public string IdentificativoAssistitoConsenso { get; set; }
        public string IdentificativoAssistitoGenitoreTutore { get; set; }
    }

    [XmlType(Namespace = "http://fseservices.ini.it/")]
    public class StatoConsensiRicevuta
    {
        public string Esito { get; set; }
        public string IdentificativoInformativaCorrente { get; set; }
        [XmlElement("ListaConsensi")]
        public consensoType[] ListaConsensi { get; set; }
        [XmlElement("ElencoErrori")]
        public erroreType[] ElencoErrori { get; set; }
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
