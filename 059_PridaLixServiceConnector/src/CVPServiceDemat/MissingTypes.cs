// Data types of the CVPServiceDemat proxy that its generated files in the repo lack; members are the ones the callers use.
namespace PridaLix.ServiceConnector.CVPServiceDemat {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class annullaErogazioneFarmResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class annullaErogazioneSpecResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class annullaPrescrizioneResponse {
        public string esito { get; set; }
        public anomalia[] elencoAnomalie { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class anomalia {
        public string descrizione { get; set; }
        public string codice { get; set; }
        public string codCriticita { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class assistitoPrescrizione {
        public string statoEstero { get; set; }
        public string socNavigaz { get; set; }
        public string sesso { get; set; }
        public string numTessSasn { get; set; }
        public string numIdentTess { get; set; }
        public string numIdentPers { get; set; }
        public string nomeComuneResidenza { get; set; }
        public string nome { get; set; }
        public string istituzCompetente { get; set; }
        public string dataScadTessera { get; set; }
        public string dataNascitaEstero { get; set; }
        public string dataNascita { get; set; }
        public string cognome { get; set; }
        public string codSanitarioAssFAnag { get; set; }
        public string codNazionaleAslResidenza { get; set; }
        public string codIdentificativoAssistito { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class cambioStatoPrescrizioneResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class checkPrescrizioneResponse {
        public string codAutenticazione { get; set; }
        public string IUP { get; set; }
        public comunicazione[] elencoComunicazioni { get; set; }
        public anomalia[] elencoAnomalie { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class chkPrescrizioneResponse {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public checkPrescrizioneResponse @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getScreeningExamsResponse {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public esame[] @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class prescrizioneFirmataResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class prescrizioniIdentificateResponse {
        public datiParzialiPrescrizione[] elenco { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class prestazioneErog {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class prestazionePrescritta {
        public string tipoAccesso { get; set; }
        public string quantitaPrescritta { get; set; }
        public string numSedute { get; set; }
        public string notaCUF { get; set; }
        public string nota { get; set; }
        public string codPrestazione { get; set; }
        public string codMotivoNonSost { get; set; }
        public string codGruppoEquivalenza { get; set; }
        public string codCatalogoPrescr { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class screeningStatusResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class Report {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class Patient {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class ExamPropriety {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class datiParzialiPrescrizione {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class prestazioniPrescritte {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class elencoPrestazioniErog {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class comunicazione {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

}
