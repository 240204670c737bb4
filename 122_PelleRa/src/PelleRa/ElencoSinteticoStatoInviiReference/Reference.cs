// SOAP client of the NORLEBEX summary list of the prescription sends, written from
// Servizi.ElencoSintenticoStatoInvii's calls.
namespace PelleRa.ElencoSinteticoStatoInviiReference {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "ElencoSinteticoStatoInviiSoap", Namespace = "http://norlebex.it/ElencoSinteticoStatoInvii")]
    public class ElencoSinteticoStatoInvii : SoapHttpClientProtocol {
        [TraceExtension.TraceExtension()]
        [SoapDocumentMethod("http://norlebex.it/ElencoSinteticoStatoInvii/visualizzaElencoStatoInvii", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("visualizzaElencoStatoInviiResponse", Namespace = "http://norlebex.it/ElencoSinteticoStatoInvii")]
        public visualizzaElencoStatoInviiResponse visualizzaElencoStatoInvii([XmlElement(Namespace = "http://norlebex.it/ElencoSinteticoStatoInvii")] visualizzaElencoStatoInvii visualizzaElencoStatoInvii) {
            return (visualizzaElencoStatoInviiResponse)Invoke("visualizzaElencoStatoInvii", new object[] { visualizzaElencoStatoInvii })[0];
        }
    }

    [XmlType(Namespace = "http://norlebex.it/ElencoSinteticoStatoInvii")]
    public class visualizzaElencoStatoInvii {
        public ElencoSinteticoStatoInviiDTO elencoSinteticoStatoInviiDTO { get; set; }
        public string prodottoCme { get; set; }
        public string versioneAddon { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/ElencoSinteticoStatoInvii")]
    public class visualizzaElencoStatoInviiResponse {
        public ElencoSinteticoStatoInviiDTO visualizzaElencoStatoInviiReturn { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/ElencoSinteticoStatoInvii")]
    public class ElencoSinteticoStatoInviiDTO {
        public string protocolloSac { get; set; }
        public string dataIniRange { get; set; }
        public string dataFineRange { get; set; }
        public Messaggio[] listaMessaggi { get; set; }
        public ElencoStatoInviiRecord[] arrayRecordStatoInvii { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/ElencoSinteticoStatoInvii")]
    public class Messaggio {
        public string codiceMessaggio { get; set; }
        public string descrizioneMessaggio { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/ElencoSinteticoStatoInvii")]
    public class ElencoStatoInviiRecord {
        public string dataInvio { get; set; }
        public string protocolloSac { get; set; }
        public string statoInvio { get; set; }
    }
}
