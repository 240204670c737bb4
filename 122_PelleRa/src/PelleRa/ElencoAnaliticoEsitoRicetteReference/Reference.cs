// SOAP client of the NORLEBEX analytic outcome list of the sent prescriptions, written from
// Servizi.ElencoAnaliticoEsitoRicette's calls.
namespace PelleRa.ElencoAnaliticoEsitoRicetteReference {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "ElencoAnaliticoEsitoRicetteSoap", Namespace = "http://norlebex.it/ElencoAnaliticoEsitoRicette")]
    public class ElencoAnaliticoEsitoRicette : SoapHttpClientProtocol {
        [TraceExtension.TraceExtension()]
        [SoapDocumentMethod("http://norlebex.it/ElencoAnaliticoEsitoRicette/visualizzaElencoStatoRicette", RequestNamespace = "http://norlebex.it/ElencoAnaliticoEsitoRicette", ResponseNamespace = "http://norlebex.it/ElencoAnaliticoEsitoRicette", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("visualizzaElencoStatoRicetteReturn")]
        public ElencoAnaliticoEsitoRicetteDTO visualizzaElencoStatoRicette(ElencoAnaliticoEsitoRicetteDTO elencoAnaliticoEsitoRicetteDTO, string prodottoCme, string versioneAddon) {
            return (ElencoAnaliticoEsitoRicetteDTO)Invoke("visualizzaElencoStatoRicette", new object[] { elencoAnaliticoEsitoRicetteDTO, prodottoCme, versioneAddon })[0];
        }
    }

    [XmlType(Namespace = "http://norlebex.it/ElencoAnaliticoEsitoRicette")]
    public class ElencoAnaliticoEsitoRicetteDTO {
        public string protocolloSac { get; set; }
        public string dataIniRange { get; set; }
        public string dataFineRange { get; set; }
        public Messaggio[] listaMessaggi { get; set; }
        public ElencoEsitoRicetteRecord[] elencoEsitoRicetteRecords { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/ElencoAnaliticoEsitoRicette")]
    public class Messaggio {
        public string codiceMessaggio { get; set; }
        public string descrizioneMessaggio { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/ElencoAnaliticoEsitoRicette")]
    public class ElencoEsitoRicetteRecord {
        public string dataAccoglienza { get; set; }
        public string protocolloSac { get; set; }
        public string codRicetta { get; set; }
        public Errori[] errori { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/ElencoAnaliticoEsitoRicette")]
    public class Errori {
        public string codice { get; set; }
        public string descrizione { get; set; }
    }
}
