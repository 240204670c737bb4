// Client of the national demat send service (demInvioPrescritto), the service reference the
// TORLATIX gate and DEMAT_MELSARIX of Eu.Teltaza.MilleDemat use: written from their calls, in the
// element names and namespaces of the same service's reference in 138
// (Elvetia.NORVATEC.Gate.InvioDematServiceReference), with the members the gates call.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.InvioDematServiceReference
{
    [WebServiceBinding(Name = "demInvioPrescrittoSoapBinding", Namespace = "http://invioprescritto.wsdl.dem.sanita.finanze.it")]
    public class demInvioPrescritto : SoapHttpClientProtocol
    {
        public string Username { get; set; }
        public string Password { get; set; }

        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("InvioPrescrittoRicevuta", Namespace = "http://invioprescrittoricevuta.xsd.dem.sanita.finanze.it")]
        public InvioPrescrittoRicevuta invioPrescritto(
            [XmlElement("InvioPrescrittoRichiesta", Namespace = "http://invioprescrittorichiesta.xsd.dem.sanita.finanze.it")] InvioPrescrittoRichiesta InvioPrescrittoRichiesta)
        {
            object[] results = Invoke("invioPrescritto", new object[] { InvioPrescrittoRichiesta });
            return (InvioPrescrittoRicevuta)results[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://invioprescrittorichiesta.xsd.dem.sanita.finanze.it")]
    public class InvioPrescrittoRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico1 { get; set; }
        public string cfMedico2 { get; set; }
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string codStruttura { get; set; }
        public string codSpecializzazione { get; set; }
        public string testata1 { get; set; }
        public string testata2 { get; set; }
        public string nre { get; set; }
        public string tipoRic { get; set; }
        public string codiceAss { get; set; }
        public string cognNome { get; set; }
        public string indirizzo { get; set; }
        public string oscuramDati { get; set; }
        public string numTessSasn { get; set; }
        public string socNavigaz { get; set; }
        public string tipoPrescrizione { get; set; }
        public string ricettaInterna { get; set; }
        public string codEsenzione { get; set; }
        public string nonEsente { get; set; }
        public string reddito { get; set; }
        public string codDiagnosi { get; set; }
        public string descrizioneDiagnosi { get; set; }
        public string dataCompilazione { get; set; }
        public string tipoVisita { get; set; }
        public string dispReg { get; set; }
        public string provAssistito { get; set; }
        public string aslAssistito { get; set; }
        public string indicazionePrescr { get; set; }
        public string altro { get; set; }
        public string classePriorita { get; set; }
        public string statoEstero { get; set; }
        public string istituzCompetente { get; set; }
        public string numIdentPers { get; set; }
        public string numIdentTess { get; set; }
        public string dataNascitaEstero { get; set; }
        public string dataScadTessera { get; set; }

        [XmlArrayItem("DettaglioPrescrizione", Namespace = "http://tipodati.xsd.dem.sanita.finanze.it", IsNullable = false)]
        public dettaglioPrescrizioneType[] ElencoDettagliPrescrizioni { get; set; }
    }

    [XmlType(Namespace = "http://tipodati.xsd.dem.sanita.finanze.it")]
    public class dettaglioPrescrizioneType
    {
        public string codProdPrest { get; set; }
        public string descrProdPrest { get; set; }
        public string codGruppoEquival { get; set; }
        public string descrGruppoEquival { get; set; }
        public string testoLibero { get; set; }
        public string descrTestoLiberoNote { get; set; }
        public string nonSost { get; set; }
        public string motivazNote { get; set; }
        public string codMotivazione { get; set; }
        public string notaProd { get; set; }
        public string quantita { get; set; }
        public string prescrizione1 { get; set; }
        public string prescrizione2 { get; set; }
        public string codCatalogoPrescr { get; set; }
        public string tipoAccesso { get; set; }
        public string numeroNota { get; set; }
        public string condErogabilita { get; set; }
        public string approprPrescrittiva { get; set; }
        public string patologia { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://invioprescrittoricevuta.xsd.dem.sanita.finanze.it")]
    public class InvioPrescrittoRicevuta
    {
        public string nre { get; set; }
        public string codAutenticazione { get; set; }
        public string dataInserimento { get; set; }
        public string codEsitoInserimento { get; set; }

        [XmlArrayItem("ErroreRicetta", Namespace = "http://tipodati.xsd.dem.sanita.finanze.it", IsNullable = false)]
        public erroreRicettaType[] ElencoErroriRicette { get; set; }

        [XmlArrayItem("Comunicazione", Namespace = "http://tipodati.xsd.dem.sanita.finanze.it", IsNullable = false)]
        public comunicazioneType[] ElencoComunicazioni { get; set; }

        [XmlArrayItem("Nota", Namespace = "http://tipodati.xsd.dem.sanita.finanze.it", IsNullable = false)]
        public notaType[] ElencoNota { get; set; }
    }

    [XmlType(Namespace = "http://tipodati.xsd.dem.sanita.finanze.it")]
    public class erroreRicettaType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
    }

    [XmlType(Namespace = "http://tipodati.xsd.dem.sanita.finanze.it")]
    public class comunicazioneType
    {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [XmlType(Namespace = "http://tipodati.xsd.dem.sanita.finanze.it")]
    public class notaType
    {
        public string progrPresc { get; set; }
        public string codProdPrest { get; set; }
        public string tipoAmbulatorio { get; set; }
    }
}
