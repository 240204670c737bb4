namespace PridaLix.ServiceConnector.CERTServiceNew
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ConfigurationName = "CERTServiceNew.CERT")]
    public interface CERT
    {
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CERTPortType#registrareCertificati", ReplyAction = "*")]
        registrareCertificatiResponse registrareCertificati(registrareCertificatiRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CERTPortType#registrareCertificati", ReplyAction = "*")]
        System.Threading.Tasks.Task<registrareCertificatiResponse> registrareCertificatiAsync(registrareCertificatiRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CERTPortType#annullareCertificato", ReplyAction = "*")]
        annullareCertificatoResponse annullareCertificato(annullareCertificatoRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CERTPortType#annullareCertificato", ReplyAction = "*")]
        System.Threading.Tasks.Task<annullareCertificatoResponse> annullareCertificatoAsync(annullareCertificatoRequest request);
    }
}
