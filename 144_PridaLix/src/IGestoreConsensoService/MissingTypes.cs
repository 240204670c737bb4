// Data types of the IGestoreConsenso (FSE consent) proxy that its generated file in the repo lacks;
// members are the ones the callers use.
namespace PridaLix.IGestoreConsensoService
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/")]
    public partial class Agreements { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/")]
    public partial class accessPolicies { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/")]
    public partial class blindStatus
    {
        public string documentBlinded { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/")]
    public partial class documentURI
    {
        public string documentID { get; set; }
        public string regionalNode { get; set; }
    }
}
