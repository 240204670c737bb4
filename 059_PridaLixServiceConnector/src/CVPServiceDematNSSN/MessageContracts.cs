// Message-contract wrappers of the CVP NSSN proxy (the generated Reference.cs chunks in the repo lack them):
// each request carries its *RequestBody, each response its *ResponseBody with the operation result in @return.
namespace PridaLix.ServiceConnector.CVPServiceDematNSSN {

    [System.ServiceModel.MessageContractAttribute(WrapperName="setRegistraErogazioneFarmNSSN", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setRegistraErogazioneFarmNSSNRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setRegistraErogazioneFarmNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setRegistraErogazioneFarmNSSNRequestBody Body;
        public setRegistraErogazioneFarmNSSNRequest() { }
        public setRegistraErogazioneFarmNSSNRequest(setRegistraErogazioneFarmNSSNRequestBody Body) { this.Body = Body; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="setRegistraErogazioneFarmNSSNResponse", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setRegistraErogazioneFarmNSSNResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setRegistraErogazioneFarmNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setRegistraErogazioneFarmNSSNResponseBody Body;
        public setRegistraErogazioneFarmNSSNResponse() { }
        public setRegistraErogazioneFarmNSSNResponse(setRegistraErogazioneFarmNSSNResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setRegistraErogazioneFarmNSSNResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public registraErogazioneFarmNSSNResponse @return;
        public setRegistraErogazioneFarmNSSNResponseBody() { }
        public setRegistraErogazioneFarmNSSNResponseBody(registraErogazioneFarmNSSNResponse @return) { this.@return = @return; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="chkPrescrizioneNSSN", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class chkPrescrizioneNSSNRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="chkPrescrizioneNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public chkPrescrizioneNSSNRequestBody Body;
        public chkPrescrizioneNSSNRequest() { }
        public chkPrescrizioneNSSNRequest(chkPrescrizioneNSSNRequestBody Body) { this.Body = Body; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="chkPrescrizioneNSSNResponse", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class chkPrescrizioneNSSNResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="chkPrescrizioneNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public chkPrescrizioneNSSNResponseBody Body;
        public chkPrescrizioneNSSNResponse() { }
        public chkPrescrizioneNSSNResponse(chkPrescrizioneNSSNResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class chkPrescrizioneNSSNResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public checkPrescrizioneNSSNResponse @return;
        public chkPrescrizioneNSSNResponseBody() { }
        public chkPrescrizioneNSSNResponseBody(checkPrescrizioneNSSNResponse @return) { this.@return = @return; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="setAnnullaErogazioneFarmNSSN", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setAnnullaErogazioneFarmNSSNRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setAnnullaErogazioneFarmNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setAnnullaErogazioneFarmNSSNRequestBody Body;
        public setAnnullaErogazioneFarmNSSNRequest() { }
        public setAnnullaErogazioneFarmNSSNRequest(setAnnullaErogazioneFarmNSSNRequestBody Body) { this.Body = Body; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="setAnnullaErogazioneFarmNSSNResponse", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setAnnullaErogazioneFarmNSSNResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setAnnullaErogazioneFarmNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setAnnullaErogazioneFarmNSSNResponseBody Body;
        public setAnnullaErogazioneFarmNSSNResponse() { }
        public setAnnullaErogazioneFarmNSSNResponse(setAnnullaErogazioneFarmNSSNResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setAnnullaErogazioneFarmNSSNResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public annullaErogazioneFarmNSSNResponse @return;
        public setAnnullaErogazioneFarmNSSNResponseBody() { }
        public setAnnullaErogazioneFarmNSSNResponseBody(annullaErogazioneFarmNSSNResponse @return) { this.@return = @return; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="setAnnullaPrescrizioneNSSN", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setAnnullaPrescrizioneNSSNRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setAnnullaPrescrizioneNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setAnnullaPrescrizioneNSSNRequestBody Body;
        public setAnnullaPrescrizioneNSSNRequest() { }
        public setAnnullaPrescrizioneNSSNRequest(setAnnullaPrescrizioneNSSNRequestBody Body) { this.Body = Body; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="setAnnullaPrescrizioneNSSNResponse", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setAnnullaPrescrizioneNSSNResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setAnnullaPrescrizioneNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setAnnullaPrescrizioneNSSNResponseBody Body;
        public setAnnullaPrescrizioneNSSNResponse() { }
        public setAnnullaPrescrizioneNSSNResponse(setAnnullaPrescrizioneNSSNResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setAnnullaPrescrizioneNSSNResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public annullaPrescrizioneNSSNResponse @return;
        public setAnnullaPrescrizioneNSSNResponseBody() { }
        public setAnnullaPrescrizioneNSSNResponseBody(annullaPrescrizioneNSSNResponse @return) { this.@return = @return; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="setRegistraPrescrizioneNSSN", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setRegistraPrescrizioneNSSNRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setRegistraPrescrizioneNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setRegistraPrescrizioneNSSNRequestBody Body;
        public setRegistraPrescrizioneNSSNRequest() { }
        public setRegistraPrescrizioneNSSNRequest(setRegistraPrescrizioneNSSNRequestBody Body) { this.Body = Body; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="setRegistraPrescrizioneNSSNResponse", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setRegistraPrescrizioneNSSNResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setRegistraPrescrizioneNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setRegistraPrescrizioneNSSNResponseBody Body;
        public setRegistraPrescrizioneNSSNResponse() { }
        public setRegistraPrescrizioneNSSNResponse(setRegistraPrescrizioneNSSNResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setRegistraPrescrizioneNSSNResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public registraPrescrizioneNSSNResponse @return;
        public setRegistraPrescrizioneNSSNResponseBody() { }
        public setRegistraPrescrizioneNSSNResponseBody(registraPrescrizioneNSSNResponse @return) { this.@return = @return; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="getPrescrizioneIdentificataNSSN", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class getPrescrizioneIdentificataNSSNRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getPrescrizioneIdentificataNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public getPrescrizioneIdentificataNSSNRequestBody Body;
        public getPrescrizioneIdentificataNSSNRequest() { }
        public getPrescrizioneIdentificataNSSNRequest(getPrescrizioneIdentificataNSSNRequestBody Body) { this.Body = Body; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="getPrescrizioneIdentificataNSSNResponse", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class getPrescrizioneIdentificataNSSNResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getPrescrizioneIdentificataNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public getPrescrizioneIdentificataNSSNResponseBody Body;
        public getPrescrizioneIdentificataNSSNResponse() { }
        public getPrescrizioneIdentificataNSSNResponse(getPrescrizioneIdentificataNSSNResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getPrescrizioneIdentificataNSSNResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public prescrizioneIdentificataNSSNResponse @return;
        public getPrescrizioneIdentificataNSSNResponseBody() { }
        public getPrescrizioneIdentificataNSSNResponseBody(prescrizioneIdentificataNSSNResponse @return) { this.@return = @return; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="setSospendiErogazioneNSSN", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setSospendiErogazioneNSSNRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setSospendiErogazioneNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setSospendiErogazioneNSSNRequestBody Body;
        public setSospendiErogazioneNSSNRequest() { }
        public setSospendiErogazioneNSSNRequest(setSospendiErogazioneNSSNRequestBody Body) { this.Body = Body; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="setSospendiErogazioneNSSNResponse", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public partial class setSospendiErogazioneNSSNResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setSospendiErogazioneNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public setSospendiErogazioneNSSNResponseBody Body;
        public setSospendiErogazioneNSSNResponse() { }
        public setSospendiErogazioneNSSNResponse(setSospendiErogazioneNSSNResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setSospendiErogazioneNSSNResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public sospendiErogazioneNSSNResponse @return;
        public setSospendiErogazioneNSSNResponseBody() { }
        public setSospendiErogazioneNSSNResponseBody(sospendiErogazioneNSSNResponse @return) { this.@return = @return; }
    }

}
