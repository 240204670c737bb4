namespace PridaLix.ServiceConnector.CVPServiceDemat
{
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class setAnnullaPrescrizioneRequestBody
    {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string identificativoPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string versione;
        
        public setAnnullaPrescrizioneRequestBody()
        {
        }
        
        public setAnnullaPrescrizioneRequestBody(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string identificativoPrescrizione, string versione)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.identificativoPrescrizione = identificativoPrescrizione;
            this.versione = versione;
        }
    }
}
