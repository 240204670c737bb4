namespace LACN.ValreLor59BisServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="sendMessageS", WrapperNamespace="http://ws", IsWrapped=true)]
    public class sendMessageSRequest {
        
        [MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string servizio;
        
        [MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string mittente;
        
        [MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string hl7Buffer;
        
        public sendMessageSRequest() {
        }
        
        public sendMessageSRequest(string servizio, string mittente, string hl7Buffer) {
            this.servizio = servizio;
            this.mittente = mittente;
            this.hl7Buffer = hl7Buffer;
        }
    }
}
