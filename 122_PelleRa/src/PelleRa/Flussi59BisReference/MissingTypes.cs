// Types of the Flussi59Bis (art. 59-bis and lifestyle flows) schema that the generated Reference.cs
// names but does not hold: the request roots, the doctor and patient levels and the code lists,
// with the members Servizi sets and reads.
namespace PelleRa.Flussi59BisReference {
    using System.Xml.Serialization;

    [XmlRoot("invioFlussoRequest", Namespace = "http://localhost/invioFlussoOP_service")]
    public class invioFlussoRequest {
        [XmlElement("OP_MMG_ART59BIS", typeof(invioFlussoRequestOP_MMG_ART59BIS))]
        [XmlElement("OP_MMG_STILIVITA_NORLEBEX", typeof(invioFlussoRequestOP_MMG_STILIVITA_NORLEBEX))]
        public object Item { get; set; }
    }

    [XmlRoot("invioFlussoResponse", Namespace = "http://localhost/invioFlussoOP_service")]
    public class invioFlussoResponse {
        public string esitoElaborazione { get; set; }
        public string descrizioneEsito { get; set; }
    }

    [XmlRoot("esitoFlussoRequest", Namespace = "http://localhost/esitoFlussoServices/servicesInput")]
    public class esitoFlussoRequest {
        public long IdFlusso { get; set; }
        public long IdRichiesta { get; set; }
        public string CodiceFiscaleMedico { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BIS {
        [XmlElement("V1")]
        public invioFlussoRequestOP_MMG_ART59BISV1 Item { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1 {
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BIS MMG_ART59BIS { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BIS {
        public long IdRichiesta { get; set; }
        public System.DateTime DataOraProduzione { get; set; }
        public string Periodo { get; set; }
        public string CodiceRegioneAsl { get; set; }
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedico Medico { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedico {
        public string CodiceRegionaleMedico { get; set; }
        public string CodiceFiscaleMedico { get; set; }
        public string CognomeMedico { get; set; }
        public string NomeMedico { get; set; }
        [XmlElement("Assistito")]
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistito[] Assistito { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistito {
        public long IdRecordAssistito { get; set; }
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistito DatiAnagraficiAssistito { get; set; }
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BIS DatiArt59BIS { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazione {
        public long IdRecordSV { get; set; }
        public System.DateTime DataRilevazione { get; set; }
        public invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazioneTipologiaStiliVita TipologiaStiliVita { get; set; }
        public string Livello { get; set; }
        public string ValoreDettaglio { get; set; }
        public string Descrizione { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public enum invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito { M, F }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public enum invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito { M, F }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public enum invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito { SSN, EE, UE, NA, ND, NE, NX, ST }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public enum invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito { SSN, EE, UE, NA, ND, NE, NX, ST }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public enum invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso {
        [XmlEnum("01")] Item01, [XmlEnum("02")] Item02, [XmlEnum("03")] Item03, [XmlEnum("04")] Item04, [XmlEnum("05")] Item05,
        [XmlEnum("06")] Item06, [XmlEnum("07")] Item07, [XmlEnum("08")] Item08, [XmlEnum("09")] Item09
    }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public enum invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroTipologiaRicovero { P, S, Y, U }

    [XmlType(AnonymousType = true, Namespace = "http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public enum invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazioneTipologiaStiliVita {
        [XmlEnum("01")] Item01, [XmlEnum("02")] Item02, [XmlEnum("03")] Item03, [XmlEnum("04")] Item04
    }
}
