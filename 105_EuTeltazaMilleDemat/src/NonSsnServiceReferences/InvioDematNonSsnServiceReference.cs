// Client of the national service for prescriptions outside the national health service ("ricetta
// bianca", demInvioPrescrittoRicettaBianca), as the gates' service reference names it: written from the calls of
// DEMAT_MELSARIX and DEMAT_GALVEVIA (the members they read and set), in the element names and
// namespaces of the demat services' other references.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.InvioDematNonSsnServiceReference
{
    [WebServiceBinding(Name = "demInvioPrescrittoRicettaBiancaSoapBinding", Namespace = "http://invioprescrittoricettabianca.wsdl.dem.sanita.finanze.it")]
    public class demInvioPrescrittoRicettaBianca : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("InvioPrescrittoRicettaBiancaRicevuta", Namespace = "http://invioprescrittoricettabiancaricevuta.xsd.dem.sanita.finanze.it")]
        public InvioPrescrittoRicettaBiancaRicevuta invioPrescrittoRicettaBianca([XmlElement("InvioPrescrittoRicettaBiancaRichiesta", Namespace = "http://invioprescrittoricettabiancarichiesta.xsd.dem.sanita.finanze.it")] InvioPrescrittoRicettaBiancaRichiesta InvioPrescrittoRicettaBiancaRichiesta)
        {
            return (InvioPrescrittoRicettaBiancaRicevuta)Invoke("invioPrescrittoRicettaBianca", new object[] { InvioPrescrittoRicettaBiancaRichiesta })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://invioprescrittoricettabiancarichiesta.xsd.dem.sanita.finanze.it")]
    public class InvioPrescrittoRicettaBiancaRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        /// <summary>The doctor's region, read by the DOGE library (182) for its trace file.</summary>
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string numIscrizAlbo { get; set; }
        public string indirMedico { get; set; }
        public string telefMedico { get; set; }
        public string specialClinica { get; set; }
        public string dataCompilazione { get; set; }
        public string codDiagnosi { get; set; }
        public string descrDiagnosi { get; set; }

        [XmlElement("dettaglioPrescrizioneRicettaBianca")]
        public dettaglioPrescrizioneRicettaBiancaType[] dettaglioPrescrizioneRicettaBianca { get; set; }
    }

    [XmlType(Namespace = "http://tipodati.xsd.dem.sanita.finanze.it")]
    public enum tdlType
    {
        C,
        L
    }

    [XmlType(Namespace = "http://tipodati.xsd.dem.sanita.finanze.it")]
    public class dettaglioPrescrizioneRicettaBiancaType
    {
        public string codProdPrest { get; set; }
        public string descrProdPrest { get; set; }
        public string quantita { get; set; }
        public tdlType tdl { get; set; }
        public string descrTestoLiberoNote { get; set; }
        public string prescrizione1 { get; set; }
        public string prescrizione2 { get; set; }
        public string posologia { get; set; }
        public string durataTrattamento { get; set; }
        public string modalitaImpiego { get; set; }
        public string preparazFarmaceutica { get; set; }
        public string numRipetibilita { get; set; }
        public string validitaFarm { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://invioprescrittoricettabiancaricevuta.xsd.dem.sanita.finanze.it")]
    public class InvioPrescrittoRicettaBiancaRicevuta
    {
        public string nrbe { get; set; }
        public string pinNrbe { get; set; }
        public string protocolloTransazione { get; set; }
        public string dataInserimento { get; set; }
        public string codEsitoInserimento { get; set; }
        public string cognomeMedico { get; set; }
        public string nomeMedico { get; set; }
        public string flagPromemoria { get; set; }
        public byte[] pdfPromemoria { get; set; }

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
