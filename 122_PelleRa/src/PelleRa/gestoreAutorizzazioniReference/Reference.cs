// SOAP client of the NORLEBEX authorisation service (substitute-doctor check), written from
// Servizi.callServiceAutorizzazioni and frmVerificaSostituto.
namespace PelleRa.gestoreAutorizzazioniReference {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "GestoreAutorizzazioniService", Namespace = "http://norlebex.it/mmgservice")]
    public class GestoreAutorizzazioniService : SoapHttpClientProtocol {
        [TraceExtension.TraceExtension()]
        [SoapDocumentMethod("http://norlebex.it/mmgservice/VerificaPosizioneMedicoSostituto", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("VerificaPosizioneMedicoSostitutoRicevuta", Namespace = "http://norlebex.it/mmgservice")]
        public VerificaPosizioneMedicoSostitutoRicevuta VerificaPosizioneMedicoSostituto([XmlElement(Namespace = "http://norlebex.it/mmgservice")] VerificaPosizioneMedicoSostitutoRichiesta VerificaPosizioneMedicoSostitutoRichiesta) {
            return (VerificaPosizioneMedicoSostitutoRicevuta)Invoke("VerificaPosizioneMedicoSostituto", new object[] { VerificaPosizioneMedicoSostitutoRichiesta })[0];
        }
    }

    [XmlType(Namespace = "http://norlebex.it/mmgservice")]
    public class VerificaPosizioneMedicoSostitutoRichiesta {
        public string cfMedicoSostituto { get; set; }
        public string cfMedicoTitolare { get; set; }
        public string codASLAo { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/mmgservice")]
    public class VerificaPosizioneMedicoSostitutoRicevuta {
        public bool isAbilitato { get; set; }
        public string message { get; set; }
        public comunicazioneType[] ElencoComunicazioni { get; set; }
        public erroreRicettaType[] ElencoErrori { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/mmgservice")]
    public class comunicazioneType {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [XmlType(Namespace = "http://norlebex.it/mmgservice")]
    public class erroreRicettaType {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }
}
