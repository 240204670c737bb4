namespace LACN.ValreLor59BisServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MmgConnectorClient : System.ServiceModel.ClientBase<MmgConnector>, MmgConnector {
        
        public MmgConnectorClient() {
        }
        
        public MmgConnectorClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MmgConnectorClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MmgConnectorClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MmgConnectorClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendMessageAResponse MmgConnector.sendMessageA(sendMessageARequest request) {
            return base.Channel.sendMessageA(request);
        }
        
        public string sendMessageA(string servizio, string mittente, string hl7Buffer) {
            sendMessageARequest inValue = new sendMessageARequest();
            inValue.servizio = servizio;
            inValue.mittente = mittente;
            inValue.hl7Buffer = hl7Buffer;
            sendMessageAResponse retVal = ((MmgConnector)(this)).sendMessageA(inValue);
            return retVal.sendMessageAReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendMessageSResponse MmgConnector.sendMessageS(sendMessageSRequest request) {
            return base.Channel.sendMessageS(request);
        }
        
        public string sendMessageS(string servizio, string mittente, string hl7Buffer) {
            sendMessageSRequest inValue = new sendMessageSRequest();
            inValue.servizio = servizio;
            inValue.mittente = mittente;
            inValue.hl7Buffer = hl7Buffer;
            sendMessageSResponse retVal = ((MmgConnector)(this)).sendMessageS(inValue);
            return retVal.sendMessageSReturn;
        }
    }
}
