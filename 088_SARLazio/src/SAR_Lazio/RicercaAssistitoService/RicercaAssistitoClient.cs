namespace SAR_Lazio.RicercaAssistitoService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RicercaAssistitoClient : System.ServiceModel.ClientBase<SAR_Lazio.RicercaAssistitoService.RicercaAssistito>, SAR_Lazio.RicercaAssistitoService.RicercaAssistito {
        
        public RicercaAssistitoClient() {
        }
        
        public RicercaAssistitoClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RicercaAssistitoClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RicercaAssistitoClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RicercaAssistitoClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SAR_Lazio.RicercaAssistitoService.interrogaArchivioResponse SAR_Lazio.RicercaAssistitoService.RicercaAssistito.interrogaArchivio(SAR_Lazio.RicercaAssistitoService.interrogaArchivioRequest request) {
            return base.Channel.interrogaArchivio(request);
        }
        
        public SAR_Lazio.RicercaAssistitoService.AssistitoDTO interrogaArchivio(SAR_Lazio.RicercaAssistitoService.AssistitoDTO objTS) {
            SAR_Lazio.RicercaAssistitoService.interrogaArchivioRequest inValue = new SAR_Lazio.RicercaAssistitoService.interrogaArchivioRequest();
            inValue.objTS = objTS;
            SAR_Lazio.RicercaAssistitoService.interrogaArchivioResponse retVal = ((SAR_Lazio.RicercaAssistitoService.RicercaAssistito)(this)).interrogaArchivio(inValue);
            return retVal.interrogaArchivioReturn;
        }
    }
}
