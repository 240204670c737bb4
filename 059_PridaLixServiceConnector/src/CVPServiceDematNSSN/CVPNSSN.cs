namespace PridaLix.ServiceConnector.CVPServiceDematNSSN
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ConfigurationName = "CVPServiceDematNSSN.CVPNSSN")]
    public interface CVPNSSN
    {
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraErogazioneFarmNSSN", ReplyAction = "*")]
        setRegistraErogazioneFarmNSSNResponse setRegistraErogazioneFarmNSSN(setRegistraErogazioneFarmNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraErogazioneFarmNSSN", ReplyAction = "*")]
        System.Threading.Tasks.Task<setRegistraErogazioneFarmNSSNResponse> setRegistraErogazioneFarmNSSNAsync(setRegistraErogazioneFarmNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#chkPrescrizioneNSSN", ReplyAction = "*")]
        chkPrescrizioneNSSNResponse chkPrescrizioneNSSN(chkPrescrizioneNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#chkPrescrizioneNSSN", ReplyAction = "*")]
        System.Threading.Tasks.Task<chkPrescrizioneNSSNResponse> chkPrescrizioneNSSNAsync(chkPrescrizioneNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaErogazioneFarmNSSN", ReplyAction = "*")]
        setAnnullaErogazioneFarmNSSNResponse setAnnullaErogazioneFarmNSSN(setAnnullaErogazioneFarmNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaErogazioneFarmNSSN", ReplyAction = "*")]
        System.Threading.Tasks.Task<setAnnullaErogazioneFarmNSSNResponse> setAnnullaErogazioneFarmNSSNAsync(setAnnullaErogazioneFarmNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaPrescrizioneNSSN", ReplyAction = "*")]
        setAnnullaPrescrizioneNSSNResponse setAnnullaPrescrizioneNSSN(setAnnullaPrescrizioneNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaPrescrizioneNSSN", ReplyAction = "*")]
        System.Threading.Tasks.Task<setAnnullaPrescrizioneNSSNResponse> setAnnullaPrescrizioneNSSNAsync(setAnnullaPrescrizioneNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraPrescrizioneNSSN", ReplyAction = "*")]
        setRegistraPrescrizioneNSSNResponse setRegistraPrescrizioneNSSN(setRegistraPrescrizioneNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraPrescrizioneNSSN", ReplyAction = "*")]
        System.Threading.Tasks.Task<setRegistraPrescrizioneNSSNResponse> setRegistraPrescrizioneNSSNAsync(setRegistraPrescrizioneNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneIdentificataNSSN", ReplyAction = "*")]
        getPrescrizioneIdentificataNSSNResponse getPrescrizioneIdentificataNSSN(getPrescrizioneIdentificataNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneIdentificataNSSN", ReplyAction = "*")]
        System.Threading.Tasks.Task<getPrescrizioneIdentificataNSSNResponse> getPrescrizioneIdentificataNSSNAsync(getPrescrizioneIdentificataNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setSospendiErogazioneNSSN", ReplyAction = "*")]
        setSospendiErogazioneNSSNResponse setSospendiErogazioneNSSN(setSospendiErogazioneNSSNRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setSospendiErogazioneNSSN", ReplyAction = "*")]
        System.Threading.Tasks.Task<setSospendiErogazioneNSSNResponse> setSospendiErogazioneNSSNAsync(setSospendiErogazioneNSSNRequest request);
    }
}
