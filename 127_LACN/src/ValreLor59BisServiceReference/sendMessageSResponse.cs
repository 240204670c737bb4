namespace LACN.ValreLor59BisServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="sendMessageSResponse", WrapperNamespace="http://connector.example:8080/axis/services/MmgConnector", IsWrapped=true)]
    public class sendMessageSResponse {
        
        [MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string sendMessageSReturn;
        
        public sendMessageSResponse() {
        }
        
        public sendMessageSResponse(string sendMessageSReturn) {
            this.sendMessageSReturn = sendMessageSReturn;
        }
    }
}
