// Data types of the CVPServiceDematNSSN proxy that its generated files in the repo lack; members are the ones the callers use.
namespace PridaLix.ServiceConnector.CVPServiceDematNSSN {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class annullaErogazioneFarmNSSNResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class annullaPrescrizioneNSSNResponse {
        public anomaliaNSSN[] elencoAnomaliaNSSN { get; set; }
        public string codEsitoAnnullamento { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class anomaliaNSSN {
        public string tipoErrore { get; set; }
        public string descrizione { get; set; }
        public string codEsito { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class comunicazione {
        public string messaggio { get; set; }
        public string codice { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class registraPrescrizioneNSSNResponse {
        public string esito { get; set; }
    }

}
