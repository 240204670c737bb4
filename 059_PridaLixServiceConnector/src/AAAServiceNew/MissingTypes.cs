// Service contract and message types of the AAA proxy that its generated Reference.cs in the repo lacks.
namespace PridaLix.ServiceConnector.AAAServiceNew {

    [System.ServiceModel.ServiceContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ConfigurationName="AAAServiceNew.AAA")]
    public interface AAA {
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAAPortType#getRuoliStruttureOperatore", ReplyAction="*")]
        getRuoliStruttureOperatoreResponse getRuoliStruttureOperatore(getRuoliStruttureOperatoreRequest request);
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getRuoliStruttureOperatoreRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string codiceFiscale;
        public getRuoliStruttureOperatoreRequestBody() { }
        public getRuoliStruttureOperatoreRequestBody(string codiceFiscale) { this.codiceFiscale = codiceFiscale; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRuoliStruttureOperatoreResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getRuoliStruttureOperatoreResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public getRuoliStruttureOperatoreResponseBody Body;
        public getRuoliStruttureOperatoreResponse() { }
        public getRuoliStruttureOperatoreResponse(getRuoliStruttureOperatoreResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getRuoliStruttureOperatoreResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ruoliStruttureOperatoreResponse @return;
    }
}
