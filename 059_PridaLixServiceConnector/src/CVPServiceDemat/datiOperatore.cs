// Operator/application headers of the CVPServiceDemat proxy (same members as the CVPServiceDematNSSN copies).
namespace PridaLix.ServiceConnector.CVPServiceDemat {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class datiOperatore {
        public string codStruttura { get; set; }
        public string codiceFiscale { get; set; }
        public string ruoloIstituzionale { get; set; }
    }

}
