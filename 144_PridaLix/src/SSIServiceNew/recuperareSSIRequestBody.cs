namespace PridaLix.SSIServiceNew
{
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class recuperareSSIRequestBody
    {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.SSIServiceNew.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.SSIServiceNew.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string cfAssistito;
        
        public recuperareSSIRequestBody()
        {
        }
        
        public recuperareSSIRequestBody(PridaLix.SSIServiceNew.datiOperatore datiOperatore, PridaLix.SSIServiceNew.datiApplicativo datiApplicativo, string cfAssistito)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.cfAssistito = cfAssistito;
        }
    }
}
