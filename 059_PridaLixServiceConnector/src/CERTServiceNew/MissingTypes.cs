// Message contracts of the CERT proxy that its generated files in the repo lack (request/response wrappers).
namespace PridaLix.ServiceConnector.CERTServiceNew {

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class registrareCertificatiRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="registrareCertificati", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public registrareCertificatiRequestBody Body;
        public registrareCertificatiRequest() { }
        public registrareCertificatiRequest(registrareCertificatiRequestBody Body) { this.Body = Body; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class registrareCertificatiResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="registrareCertificatiResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public registrareCertificatiResponseBody Body;
        public registrareCertificatiResponse() { }
        public registrareCertificatiResponse(registrareCertificatiResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class registrareCertificatiResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string @return;
        public registrareCertificatiResponseBody() { }
        public registrareCertificatiResponseBody(string @return) { this.@return = @return; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class annullareCertificatoRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="annullareCertificato", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public annullareCertificatoRequestBody Body;
        public annullareCertificatoRequest() { }
        public annullareCertificatoRequest(annullareCertificatoRequestBody Body) { this.Body = Body; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class annullareCertificatoResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="annullareCertificatoResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public annullareCertificatoResponseBody Body;
        public annullareCertificatoResponse() { }
        public annullareCertificatoResponse(annullareCertificatoResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class annullareCertificatoResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string @return;
        public annullareCertificatoResponseBody() { }
        public annullareCertificatoResponseBody(string @return) { this.@return = @return; }
    }
}
