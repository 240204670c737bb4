namespace PridaLix.SSIServiceNew {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ConfigurationName="SSIServiceNew.SSI")]
    public interface SSI {

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:SSIPortType#inizializzareSSI", ReplyAction="*")]
        inizializzareSSIResponse inizializzareSSI(inizializzareSSIRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:SSIPortType#aggiornareSSI", ReplyAction="*")]
        aggiornareSSIResponse aggiornareSSI(aggiornareSSIRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:SSIPortType#recuperareSSI", ReplyAction="*")]
        recuperareSSIResponse recuperareSSI(recuperareSSIRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:SSIPortType#registrareDatiDiEmergenza", ReplyAction="*")]
        registrareDatiDiEmergenzaResponse registrareDatiDiEmergenza(registrareDatiDiEmergenzaRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:SSIPortType#aggiornareDatiDiEmergenza", ReplyAction="*")]
        aggiornareDatiDiEmergenzaResponse aggiornareDatiDiEmergenza(aggiornareDatiDiEmergenzaRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:SSIPortType#recuperareDatiDiEmergenza", ReplyAction="*")]
        recuperareDatiDiEmergenzaResponse recuperareDatiDiEmergenza(recuperareDatiDiEmergenzaRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:SSIPortType#recuperareMetadatiDatiDiEmergenza", ReplyAction="*")]
        recuperareMetadatiDatiDiEmergenzaResponse recuperareMetadatiDatiDiEmergenza(recuperareMetadatiDatiDiEmergenzaRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:SSIPortType#recuperareMetadatiSSI", ReplyAction="*")]
        recuperareMetadatiSSIResponse recuperareMetadatiSSI(recuperareMetadatiSSIRequest request);
    }
}

namespace PridaLix._IGestoreConsensoService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/", ConfigurationName="_IGestoreConsensoService.IGestoreConsenso")]
    public interface IGestoreConsenso {

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setAccessPolicies", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setAccessPolicies(string patientCode, accessPolicies accessPolicies);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getAccessPolicies", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="accessPolicies")]
        accessPolicies getAccessPolicies(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setWritingAgreement", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setWritingAgreement(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/setReadingAgreement", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool setReadingAgreement(string patientCode, bool agreement);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getWritingAgreement", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="agreement")]
        string getWritingAgreement(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getReadingAgreement", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="agreement")]
        string getReadingAgreement(string patientCode);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/getDocumentBlindStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="blindStatus")]
        blindStatus getDocumentBlindStatus(string patientCode, documentURI documentURI, string documentOwner);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/blindDocument", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool blindDocument(string patientCode, documentURI documentURI, string documentOwner, string documentType, [System.ServiceModel.MessageParameterAttribute(Name="blindDocument")] bool blindDocument1);
    }
}
