namespace PridaLix.ServiceConnector.CVPServiceDematNSSN {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setAnnullaErogazioneFarmNSSNRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codPaziente;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string nrbe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string pinNrbe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string codAnnullamento;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string identificativoProdPrest;
        
        public setAnnullaErogazioneFarmNSSNRequestBody() {
        }
        
        public setAnnullaErogazioneFarmNSSNRequestBody(PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo, string codPaziente, string nrbe, string pinNrbe, string codAnnullamento, string identificativoProdPrest) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codPaziente = codPaziente;
            this.nrbe = nrbe;
            this.pinNrbe = pinNrbe;
            this.codAnnullamento = codAnnullamento;
            this.identificativoProdPrest = identificativoProdPrest;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setAnnullaPrescrizioneNSSNRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codPaziente;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string nrbe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string pinNrbe;
        
        public setAnnullaPrescrizioneNSSNRequestBody() {
        }
        
        public setAnnullaPrescrizioneNSSNRequestBody(PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo, string codPaziente, string nrbe, string pinNrbe) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codPaziente = codPaziente;
            this.nrbe = nrbe;
            this.pinNrbe = pinNrbe;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setRegistraPrescrizioneNSSNRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string prescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool oscurato;
        
        public setRegistraPrescrizioneNSSNRequestBody() {
        }
        
        public setRegistraPrescrizioneNSSNRequestBody(PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo, string prescrizione, bool oscurato) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.prescrizione = prescrizione;
            this.oscurato = oscurato;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getPrescrizioneIdentificataNSSNRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codPaziente;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string nrbe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string pinNrbe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string tipoOperazione;
        
        public getPrescrizioneIdentificataNSSNRequestBody() {
        }
        
        public getPrescrizioneIdentificataNSSNRequestBody(PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo, string codPaziente, string nrbe, string pinNrbe, string tipoOperazione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codPaziente = codPaziente;
            this.nrbe = nrbe;
            this.pinNrbe = pinNrbe;
            this.tipoOperazione = tipoOperazione;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setSospendiErogazioneNSSNRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string nrbe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string pinNrbe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codPaziente;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string tipoOperazione;
        
        public setSospendiErogazioneNSSNRequestBody() {
        }
        
        public setSospendiErogazioneNSSNRequestBody(PridaLix.ServiceConnector.CVPServiceDematNSSN.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDematNSSN.datiApplicativo datiApplicativo, string nrbe, string pinNrbe, string codPaziente, string tipoOperazione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.nrbe = nrbe;
            this.pinNrbe = pinNrbe;
            this.codPaziente = codPaziente;
            this.tipoOperazione = tipoOperazione;
        }
    }
}
