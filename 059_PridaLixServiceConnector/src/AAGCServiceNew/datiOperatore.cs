// Operator/application headers of the AAGCServiceNew proxy (same members as the CVPServiceDematNSSN copies).
namespace PridaLix.ServiceConnector.AAGCServiceNew {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class datiOperatore {
        public string codStruttura { get; set; }
        public string codiceFiscale { get; set; }
        public string ruoloIstituzionale { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class datiApplicativo {
        public string applDigest { get; set; }
        public string created { get; set; }
        public string nome { get; set; }
        public string nonce { get; set; }
        public string produttore { get; set; }
        public string versione { get; set; }
    }

}
