// Data types of the IDocumentService proxy that its generated files in the repo lack; members are the ones the callers use.
namespace PridaLix.ServiceConnector.IDocumentService {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class document {
        public byte[] document1 { get; set; }
        public string documentName { get; set; }
        public string status { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class documentRetrieve {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class documentURI {
        public string documentID { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class queryDocumentRequest {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class queryDocumentResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class repositoryDocumentURI {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class updateDocumentRequest {
        public documentURI documentURI { get; set; }
        public document document { get; set; }
        public repositoryDocumentURI repositoryDocumentURI { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class updateDocumentResponse {
    }

}
