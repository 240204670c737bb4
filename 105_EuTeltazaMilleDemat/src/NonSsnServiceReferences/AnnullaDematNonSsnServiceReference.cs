// Client of the national service for prescriptions outside the national health service ("ricetta
// bianca", demAnnullaPrescrittoRicettaBianca), as the gates' service reference names it: written from the calls of
// DEMAT_MELSARIX and DEMAT_GALVEVIA (the members they read and set), in the element names and
// namespaces of the demat services' other references.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.AnnullaDematNonSsnServiceReference
{
    [WebServiceBinding(Name = "demAnnullaPrescrittoRicettaBiancaSoapBinding", Namespace = "http://annullaprescrittoricettabianca.wsdl.dem.sanita.finanze.it")]
    public class demAnnullaPrescrittoRicettaBianca : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("AnnullaPrescrittoRicettaBiancaRicevuta", Namespace = "http://annullaprescrittoricettabiancaricevuta.xsd.dem.sanita.finanze.it")]
        public AnnullaPrescrittoRicettaBiancaRicevuta annullaPrescrittoRicettaBianca([XmlElement("AnnullaPrescrittoRicettaBiancaRichiesta", Namespace = "http://annullaprescrittoricettabiancarichiesta.xsd.dem.sanita.finanze.it")] AnnullaPrescrittoRicettaBiancaRichiesta AnnullaPrescrittoRicettaBiancaRichiesta)
        {
            return (AnnullaPrescrittoRicettaBiancaRicevuta)Invoke("annullaPrescrittoRicettaBianca", new object[] { AnnullaPrescrittoRicettaBiancaRichiesta })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://annullaprescrittoricettabiancarichiesta.xsd.dem.sanita.finanze.it")]
    public class AnnullaPrescrittoRicettaBiancaRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string nrbe { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://annullaprescrittoricettabiancaricevuta.xsd.dem.sanita.finanze.it")]
    public class AnnullaPrescrittoRicettaBiancaRicevuta
    {
        public string nrbe { get; set; }
        public string pinNrbe { get; set; }
        public string protocolloTransazione { get; set; }
        public string dataRicezione { get; set; }
        public string codEsitoAnnullamento { get; set; }

        [XmlElement("erroreRicetta")]
        public erroreRicettaType[] erroreRicetta { get; set; }
    }

    [XmlType(Namespace = "http://tipodati.xsd.dem.sanita.finanze.it")]
    public class erroreRicettaType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
    }
}
