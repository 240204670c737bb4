namespace PridaLix.ServiceConnector.CVPServiceDemat {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getScreeningExams", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public class getScreeningExamsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=1)]
        public PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=2)]
        public string fromDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=3)]
        public string toDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("examCode")]
        public string[] examCodeList;
        
        public getScreeningExamsRequest() {
        }
        
        public getScreeningExamsRequest(
                    PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, 
                    PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, 
                    string fromDate, 
                    string toDate, 
                    string[] examCodeList) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.fromDate = fromDate;
            this.toDate = toDate;
            this.examCodeList = examCodeList;
        }
    }
}
