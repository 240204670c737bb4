// The NORLEBEX cancellation service proxies DEMAT_NORLEBEX calls (SSN and white prescriptions),
// not in the repo: written from the gate's calls, in the form of the send proxies beside them.
namespace Elvetia.NORVATEC.Gate.demAnnullaPrescrittoWebReference {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name="inboundGatewayAnnullaPrescrittoService_v10Binding", Namespace="http://annullaprescritto.wsdl.dem.sanita.norlebex.it-v1.0")]
    public class inboundGatewayAnnullaPrescrittoService_v10 : SoapHttpClientProtocol {

        [SoapDocumentMethod("http://annullaprescritto.wsdl.dem.sanita.norlebex.it-v1.0/AnnullaPrescritto", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtensionAttribute()]
        [return: XmlElement("AnnullaPrescrittoRicevuta", Namespace="http://annullaprescrittoricevuta.xsd.dem.sanita.norlebex.it-v1.0")]
        public AnnullaPrescrittoRicevuta AnnullaPrescritto([XmlElement(Namespace="http://annullaprescrittorichiesta.xsd.dem.sanita.norlebex.it-v1.0")] AnnullaPrescrittoRichiesta AnnullaPrescrittoRichiesta) {
            return (AnnullaPrescrittoRicevuta)this.Invoke("AnnullaPrescritto", new object[] { AnnullaPrescrittoRichiesta })[0];
        }
    }

    [XmlType(AnonymousType=true, Namespace="http://annullaprescrittorichiesta.xsd.dem.sanita.norlebex.it-v1.0")]
    public class AnnullaPrescrittoRichiesta {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string nre { get; set; }
        public string prodottoCme { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://annullaprescrittoricevuta.xsd.dem.sanita.norlebex.it-v1.0")]
    public class AnnullaPrescrittoRicevuta {
        public string nre { get; set; }
        public string codEsitoAnnullamento { get; set; }
        [XmlArrayItem("ErroreRicetta", IsNullable=false)]
        public erroreRicettaType[] ElencoErroriRicette { get; set; }
    }

    [XmlType(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    public class erroreRicettaType {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string progPresc { get; set; }
        public string tipoErrore { get; set; }
    }
}
namespace Elvetia.NORVATEC.Gate.demAnnullaPrescrittoNSSNWebReference {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name="annullaPrescrittoRicettaBiancaBinding", Namespace="http://annullaprescrittoricettabianca.wsdl.ricettabianca.sanita.norlebex.it-1.0")]
    public class annullaPrescrittoRicettaBianca : SoapHttpClientProtocol {

        [SoapDocumentMethod("http://annullaprescrittoricettabianca.wsdl.ricettabianca.sanita.norlebex.it-1.0/annullaPrescrittoRicettaBianca", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtensionAttribute()]
        [return: XmlElement("AnnullaPrescrittoRicettaBiancaRicevuta", Namespace="http://annullaprescrittoricettabiancaricevuta.xsd.ricettabianca.sanita.norlebex.it-1.0")]
        public AnnullaPrescrittoRicettaBiancaRicevuta CallannullaPrescrittoRicettaBianca([XmlElement(Namespace="http://annullaprescrittoricettabiancarichiesta.xsd.ricettabianca.sanita.norlebex.it-1.0")] AnnullaPrescrittoRicettaBiancaRichiesta AnnullaPrescrittoRicettaBiancaRichiesta) {
            return (AnnullaPrescrittoRicettaBiancaRicevuta)this.Invoke("CallannullaPrescrittoRicettaBianca", new object[] { AnnullaPrescrittoRicettaBiancaRichiesta })[0];
        }
    }

    [XmlType(AnonymousType=true, Namespace="http://annullaprescrittoricettabiancarichiesta.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class AnnullaPrescrittoRicettaBiancaRichiesta {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string codicePaziente { get; set; }
        public string nrbe { get; set; }
        public string prodottoCme { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://annullaprescrittoricettabiancaricevuta.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class AnnullaPrescrittoRicettaBiancaRicevuta {
        public string nrbe { get; set; }
        public string pinNrbe { get; set; }
        public string dataRicezione { get; set; }
        public string codEsitoAnnullamento { get; set; }
        [XmlElement("comunicazione")]
        public comunicazioneType[] comunicazione { get; set; }
        [XmlElement("erroreRicetta")]
        public erroreRicettaType[] erroreRicetta { get; set; }
    }

    [XmlType(Namespace="http://tipodatiannullaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class comunicazioneType {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [XmlType(Namespace="http://tipodatiannullaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class erroreRicettaType {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
        public string identificativoProdPrest { get; set; }
    }
}
