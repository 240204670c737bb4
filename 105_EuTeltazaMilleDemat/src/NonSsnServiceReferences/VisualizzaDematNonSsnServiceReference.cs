// Client of the national service for prescriptions outside the national health service ("ricetta
// bianca", demVisualizzaPrescrittoRicettaBianca), as the gates' service reference names it: written from the calls of
// DEMAT_MELSARIX and DEMAT_GALVEVIA (the members they read and set), in the element names and
// namespaces of the demat services' other references.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.VisualizzaDematNonSsnServiceReference
{
    [WebServiceBinding(Name = "demVisualizzaPrescrittoRicettaBiancaSoapBinding", Namespace = "http://visualizzaprescrittoricettabianca.wsdl.dem.sanita.finanze.it")]
    public class demVisualizzaPrescrittoRicettaBianca : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("VisualizzaPrescrittoRicettaBiancaRicevuta", Namespace = "http://visualizzaprescrittoricettabiancaricevuta.xsd.dem.sanita.finanze.it")]
        public VisualizzaPrescrittoRicettaBiancaRicevuta visualizzaPrescrittoRicettaBianca([XmlElement("VisualizzaPrescrittoRicettaBiancaRichiesta", Namespace = "http://visualizzaprescrittoricettabiancarichiesta.xsd.dem.sanita.finanze.it")] VisualizzaPrescrittoRicettaBiancaRichiesta VisualizzaPrescrittoRicettaBiancaRichiesta)
        {
            return (VisualizzaPrescrittoRicettaBiancaRicevuta)Invoke("visualizzaPrescrittoRicettaBianca", new object[] { VisualizzaPrescrittoRicettaBiancaRichiesta })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://visualizzaprescrittoricettabiancarichiesta.xsd.dem.sanita.finanze.it")]
    public class VisualizzaPrescrittoRicettaBiancaRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string nrbe { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://visualizzaprescrittoricettabiancaricevuta.xsd.dem.sanita.finanze.it")]
    public class VisualizzaPrescrittoRicettaBiancaRicevuta
    {
        public string nrbe { get; set; }
        public string pinNrbe { get; set; }
        public string protocolloTransazione { get; set; }
        public string dataRicezione { get; set; }
        public string statoProcesso { get; set; }
        public string codEsitoVisualizzazione { get; set; }
        public string codCatRicetta { get; set; }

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
