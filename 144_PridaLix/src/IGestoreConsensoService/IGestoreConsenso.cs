namespace PridaLix.IGestoreConsensoService {
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;

    // Definizione del contratto del servizio
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/", ConfigurationName="IGestoreConsensoService.IGestoreConsenso")]
    public interface IGestoreConsenso {
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setDisclosure", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setDisclosure(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setDisclosure", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<bool> setDisclosureAsync(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getWritingAgreement" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="agreement")]
        string getWritingAgreement(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getWritingAgreement" +
            "", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="agreement")]
        System.Threading.Tasks.Task<string> getWritingAgreementAsync(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setWritingAgreemen" +
            "t", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setWritingAgreement(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setWritingAgreemen" +
            "t", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<bool> setWritingAgreementAsync(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getReadingAgreement", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="agreement")]
        string getReadingAgreement(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getReadingAgreement", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="agreement")]
        System.Threading.Tasks.Task<string> getReadingAgreementAsync(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setReadingAgreement", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setReadingAgreement(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setReadingAgreement", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<bool> setReadingAgreementAsync(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getPreviousAgreeme" +
            "nt", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="agreement")]
        string getPreviousAgreement(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getPreviousAgreeme" +
            "nt", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="agreement")]
        System.Threading.Tasks.Task<string> getPreviousAgreementAsync(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/blindDocument", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool blindDocument(string patientCode, documentURI documentURI, string documentOwner, string documentType, [System.ServiceModel.MessageParameterAttribute(Name="blindDocument")] bool blindDocument1);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/blindDocument", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<bool> blindDocumentAsync(string patientCode, documentURI documentURI, string documentOwner, string documentType, bool blindDocument);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getAgreements", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Agreements")]
        Agreements getAgreements(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getAgreements", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Agreements")]
        System.Threading.Tasks.Task<Agreements> getAgreementsAsync(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getDocumentBlindStat" +
            "us", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="blindStatus")]
        blindStatus getDocumentBlindStatus(string patientCode, documentURI documentURI, string documentOwner);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getDocumentBlindStat" +
            "us", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="blindStatus")]
        System.Threading.Tasks.Task<blindStatus> getDocumentBlindStatusAsync(string patientCode, documentURI documentURI, string documentOwner);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getAccessPolicies", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="accessPolicies")]
        accessPolicies getAccessPolicies(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getAccessPolicies", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="accessPolicies")]
        System.Threading.Tasks.Task<accessPolicies> getAccessPoliciesAsync(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setPreviousAgreeme" +
            "nt", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setPreviousAgreement(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setPreviousAgreeme" +
            "nt", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<bool> setPreviousAgreementAsync(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setAccessPolicies" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setAccessPolicies(string patientCode, accessPolicies accessPolicies);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setAccessPolicies" +
            "", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<bool> setAccessPoliciesAsync(string patientCode, accessPolicies accessPolicies);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setConsensoPianoEC" +
            "are", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setConsensoPianoECare(bool consensoPianoECare);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setConsensoPianoEC" +
            "are", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<bool> setConsensoPianoECareAsync(bool consensoPianoECare);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setChiusuraPianoE" +
            "Care", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setChiusuraPianoECare(string motivoChiusura, string descAltraMotivazione);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setChiusuraPianoE" +
            "Care", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<bool> setChiusuraPianoECareAsync(string motivoChiusura, string descAltraMotivazione);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setAgreements", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setAgreements(string patientCode, Agreements Agreements);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setAgreements", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<bool> setAgreementsAsync(string patientCode, Agreements Agreements);
    }
}
