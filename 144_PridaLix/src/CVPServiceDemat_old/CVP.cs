namespace PridaLix.CVPServiceDemat_old {
    using System;
    using System.ServiceModel;

    // Definizione del contratto del servizio
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ConfigurationName="CVPServiceDemat_old.CVP")]
    public interface CVP {
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#getArchivioAggiornato", ReplyAction="*")]
        getArchivioAggiornatoResponse getArchivioAggiornato(getArchivioAggiornatoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#getErogazioniRegistrateSpec", ReplyAction="*")]
        getErogazioniRegistrateSpecResponse getErogazioniRegistrateSpec(getErogazioniRegistrateSpecRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioniIdentificate", ReplyAction="*")]
        getPrescrizioniIdentificateResponse getPrescrizioniIdentificate(getPrescrizioniIdentificateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#getRicovero", ReplyAction="*")]
        getRicoveroResponse getRicovero(getRicoveroRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaErogazioneFarm", ReplyAction="*")]
        setAnnullaErogazioneFarmResponse setAnnullaErogazioneFarm(setAnnullaErogazioneFarmRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaErogazioneSpec", ReplyAction="*")]
        setAnnullaErogazioneSpecResponse setAnnullaErogazioneSpec(setAnnullaErogazioneSpecRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaPrescrizione", ReplyAction="*")]
        setAnnullaPrescrizioneResponse setAnnullaPrescrizione(setAnnullaPrescrizioneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setCambioStatoPrescrizione", ReplyAction="*")]
        setCambioStatoPrescrizioneResponse setCambioStatoPrescrizione(setCambioStatoPrescrizioneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraAccettazioneRicovero", ReplyAction="*")]
        setRegistraAccettazioneRicoveroResponse setRegistraAccettazioneRicovero(setRegistraAccettazioneRicoveroRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraErogazioneRicovero", ReplyAction="*")]
        setRegistraErogazioneRicoveroResponse setRegistraErogazioneRicovero(setRegistraErogazioneRicoveroRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraPrescrizione", ReplyAction="*")]
        setRegistraPrescrizioneResponse setRegistraPrescrizione(setRegistraPrescrizioneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraErogazioneSpec", ReplyAction="*")]
        setRegistraErogazioneSpecResponse setRegistraErogazioneSpec(setRegistraErogazioneSpecRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraErogazioneFarm", ReplyAction="*")]
        setRegistraErogazioneFarmResponse setRegistraErogazioneFarm(setRegistraErogazioneFarmRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneIdentificata", ReplyAction="*")]
        getPrescrizioneIdentificataResponse getPrescrizioneIdentificata(getPrescrizioneIdentificataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneFirmata", ReplyAction="*")]
        getPrescrizioneFirmataResponse getPrescrizioneFirmata(getPrescrizioneFirmataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneDaErogareSpec", ReplyAction="*")]
        getPrescrizioneDaErogareSpecResponse getPrescrizioneDaErogareSpec(getPrescrizioneDaErogareSpecRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneDaErogareFarm", ReplyAction="*")]
        getPrescrizioneDaErogareFarmResponse getPrescrizioneDaErogareFarm(getPrescrizioneDaErogareFarmRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#chkPrescrizione", ReplyAction="*")]
        chkPrescrizioneResponse chkPrescrizione(chkPrescrizioneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#chkAccettazioneRic", ReplyAction="*")]
        chkAccettazioneRicResponse chkAccettazioneRic(chkAccettazioneRicRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#chkErogazioneFarm", ReplyAction="*")]
        chkErogazioneFarmResponse chkErogazioneFarm(chkErogazioneFarmRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#chkErogazioneRic", ReplyAction="*")]
        chkErogazioneRicResponse chkErogazioneRic(chkErogazioneRicRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#chkErogazioneSpec", ReplyAction="*")]
        chkErogazioneSpecResponse chkErogazioneSpec(chkErogazioneSpecRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#getNreRichiestaLotto", ReplyAction="*")]
        getNreRichiestaLottoResponse getNreRichiestaLotto(getNreRichiestaLottoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:CVPPortType#setSospendiErogazioneRilasciaPrescrizione", ReplyAction="*")]
        setSospendiErogazioneRilasciaPrescrizioneResponse setSospendiErogazioneRilasciaPrescrizione(setSospendiErogazioneRilasciaPrescrizioneRequest request);
    }
}
