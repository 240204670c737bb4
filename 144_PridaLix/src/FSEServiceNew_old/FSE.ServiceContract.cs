namespace PridaLix.FSEServiceNew_old {
    using System;
    using System.ServiceModel;

    // Definizione del contratto del servizio
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ConfigurationName="FSEServiceNew_old.FSE")]
    public interface FSE {
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#getEventoDiCertificazione", ReplyAction="*")]
        getEventoDiCertificazioneResponse getEventoDiCertificazione(getEventoDiCertificazioneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#getElencoEventiSanitari", ReplyAction="*")]
        getElencoEventiSanitariResponse getElencoEventiSanitari(getElencoEventiSanitariRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#getElencoEventiSanitariRicerca" +
            "Avanzata", ReplyAction="*")]
        getElencoEventiSanitariRicercaAvanzataResponse getElencoEventiSanitariRicercaAvanzata(getElencoEventiSanitariRicercaAvanzataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#getEventoEmergenza", ReplyAction="*")]
        getEventoEmergenzaResponse getEventoEmergenza(getEventoEmergenzaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#getEventoFarmaceutico", ReplyAction="*")]
        getEventoFarmaceuticoResponse getEventoFarmaceutico(getEventoFarmaceuticoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#getEventoRicovero", ReplyAction="*")]
        getEventoRicoveroResponse getEventoRicovero(getEventoRicoveroRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#getEventoSpecialistico", ReplyAction="*")]
        getEventoSpecialisticoResponse getEventoSpecialistico(getEventoSpecialisticoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#setAssunzioneResponsabilita", ReplyAction="*")]
        setAssunzioneResponsabilitaResponse setAssunzioneResponsabilita(setAssunzioneResponsabilitaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#setNotificaDisponibilitaEvento" +
            "Sanitario", ReplyAction="*")]
        setNotificaDisponibilitaEventoSanitarioResponse setNotificaDisponibilitaEventoSanitario(setNotificaDisponibilitaEventoSanitarioRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:FSEPortType#setNotificheSDO", ReplyAction="*")]
        setNotificheSDOResponse setNotificheSDO(setNotificheSDORequest request);
    }
}
