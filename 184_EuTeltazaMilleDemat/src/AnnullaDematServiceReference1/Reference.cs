// Client of the national demat cancellation service (demAnnullaPrescritto) for the gates of
// Eu.Teltaza.MilleDemat (TORLATIX, DEMAT_MELSARIX): the same members as 153's
// Elvetia.NORVATEC.Gate.AnnullaDematServiceReference, under the name these gates use.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.AnnullaDematServiceReference1
{
    [WebServiceBinding(Name = "demAnnullaPrescrittoSoapBinding", Namespace = "http://annullaprescritto.wsdl.dem.sanita.finanze.it")]
    public class demAnnullaPrescritto : SoapHttpClientProtocol
    {
        public string Username { get; set; }
        public string Password { get; set; }

        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("AnnullaPrescrittoRicevuta", Namespace = "http://annullaprescrittoricevuta.xsd.dem.sanita.finanze.it")]
        public AnnullaPrescrittoRicevuta annullaPrescritto(
            [XmlElement("AnnullaPrescrittoRichiesta", Namespace = "http://annullaprescrittorichiesta.xsd.dem.sanita.finanze.it")] AnnullaPrescrittoRichiesta AnnullaPrescrittoRichiesta)
        {
            object[] results = Invoke("annullaPrescritto", new object[] { AnnullaPrescrittoRichiesta });
            return (AnnullaPrescrittoRicevuta)results[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://annullaprescrittorichiesta.xsd.dem.sanita.finanze.it")]
    public class AnnullaPrescrittoRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string nre { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://annullaprescrittoricevuta.xsd.dem.sanita.finanze.it")]
    public class AnnullaPrescrittoRicevuta
    {
        public string nre { get; set; }
        public string codEsitoAnnullamento { get; set; }

        [XmlArrayItem("ErroreRicetta", Namespace = "http://tipodati.xsd.dem.sanita.finanze.it", IsNullable = false)]
        public erroreRicettaType[] ElencoErroriRicette { get; set; }
    }

    [XmlType(Namespace = "http://tipodati.xsd.dem.sanita.finanze.it")]
    public class erroreRicettaType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
    }
}
