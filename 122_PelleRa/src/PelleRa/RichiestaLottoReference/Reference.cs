// SOAP client of the NORLEBEX prescription-lot (NRE) service, written from Servizi.AcquisizioneLotti's calls.
namespace PelleRa.RichiestaLottoReference {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "RichiestaLottoSoap", Namespace = "http://norlebex.it/RichiestaLotto")]
    public class RichiestaLotto : SoapHttpClientProtocol {
        [TraceExtension.TraceExtension()]
        [SoapDocumentMethod("http://norlebex.it/RichiestaLotto/richiestaLotto", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("RicevutaLotto", Namespace = "http://norlebex.it/RichiestaLotto")]
        public RicevutaLotto richiestaLotto([XmlElement("RichiestaLotto", Namespace = "http://norlebex.it/RichiestaLotto")] RichiestaLotto1 richiesta) {
            return (RicevutaLotto)Invoke("richiestaLotto", new object[] { richiesta })[0];
        }
    }

    [XmlType(TypeName = "RichiestaLotto", Namespace = "http://norlebex.it/RichiestaLotto")]
    public class RichiestaLotto1 {
        public string CFMedico { get; set; }
        public string CodRegione { get; set; }
        public string IdentificativoLotto { get; set; }
        public string prodottoCme { get; set; }
        public string versioneAddon { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/RichiestaLotto")]
    public class RicevutaLotto {
        public string CodEsito { get; set; }
        public string Esito { get; set; }
        public string IdentificativoLotto { get; set; }
        [XmlArrayItem("NRE")]
        public string[] ListaNRE { get; set; }
    }
}
