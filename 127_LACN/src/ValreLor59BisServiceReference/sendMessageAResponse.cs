namespace LACN.ValreLor59BisServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="sendMessageAResponse", WrapperNamespace="http://connector.example:8080/axis/services/MmgConnector", IsWrapped=true)]
    public class sendMessageAResponse {
        
        [MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string sendMessageAReturn;
        
        public sendMessageAResponse() {
        }
        
        public sendMessageAResponse(string sendMessageAReturn) {
            this.sendMessageAReturn = sendMessageAReturn;
        }
    }
}
