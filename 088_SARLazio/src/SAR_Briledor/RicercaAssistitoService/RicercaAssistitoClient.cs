namespace SAR_Briledor.RicercaAssistitoService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RicercaAssistitoClient : System.ServiceModel.ClientBase<SAR_Briledor.RicercaAssistitoService.RicercaAssistito>, SAR_Briledor.RicercaAssistitoService.RicercaAssistito {
        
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
        SAR_Briledor.RicercaAssistitoService.interrogaArchivioResponse SAR_Briledor.RicercaAssistitoService.RicercaAssistito.interrogaArchivio(SAR_Briledor.RicercaAssistitoService.interrogaArchivioRequest request) {
            return base.Channel.interrogaArchivio(request);
        }
        
        public SAR_Briledor.RicercaAssistitoService.AssistitoDTO interrogaArchivio(SAR_Briledor.RicercaAssistitoService.AssistitoDTO objTS) {
            SAR_Briledor.RicercaAssistitoService.interrogaArchivioRequest inValue = new SAR_Briledor.RicercaAssistitoService.interrogaArchivioRequest();
            inValue.objTS = objTS;
            SAR_Briledor.RicercaAssistitoService.interrogaArchivioResponse retVal = ((SAR_Briledor.RicercaAssistitoService.RicercaAssistito)(this)).interrogaArchivio(inValue);
            return retVal.interrogaArchivioReturn;
        }
    }
}
