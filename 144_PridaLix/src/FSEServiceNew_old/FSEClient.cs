namespace PridaLix.FSEServiceNew_old {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FSEClient : System.ServiceModel.ClientBase<PridaLix.FSEServiceNew_old.FSE>, PridaLix.FSEServiceNew_old.FSE {
        
        public FSEClient() {
        }
        
        public FSEClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FSEClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FSEClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FSEClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.getEventoDiCertificazioneResponse PridaLix.FSEServiceNew_old.FSE.getEventoDiCertificazione(PridaLix.FSEServiceNew_old.getEventoDiCertificazioneRequest request) {
            return base.Channel.getEventoDiCertificazione(request);
        }
        
        public PridaLix.FSEServiceNew_old.eventoDiCertificazioneResponse getEventoDiCertificazione(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codice) {
            PridaLix.FSEServiceNew_old.getEventoDiCertificazioneRequest inValue = new PridaLix.FSEServiceNew_old.getEventoDiCertificazioneRequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.getEventoDiCertificazioneRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codice = codice;
            PridaLix.FSEServiceNew_old.getEventoDiCertificazioneResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).getEventoDiCertificazione(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.getElencoEventiSanitariResponse PridaLix.FSEServiceNew_old.FSE.getElencoEventiSanitari(PridaLix.FSEServiceNew_old.getElencoEventiSanitariRequest request) {
            return base.Channel.getElencoEventiSanitari(request);
        }
        
        public PridaLix.FSEServiceNew_old.elencoEventiSanitariResponse getElencoEventiSanitari(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codFiscaleAssistibile, string dataFine, string dataInizio, string flagEventoCertificato, string flagEventoEmergenza, string flagEventoFarmaceutico, string flagEventoRicovero, string flagEventoSpecialistico, string tipoOrdinamento) {
            PridaLix.FSEServiceNew_old.getElencoEventiSanitariRequest inValue = new PridaLix.FSEServiceNew_old.getElencoEventiSanitariRequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.getElencoEventiSanitariRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codFiscaleAssistibile = codFiscaleAssistibile;
            inValue.Body.dataFine = dataFine;
            inValue.Body.dataInizio = dataInizio;
            inValue.Body.flagEventoCertificato = flagEventoCertificato;
            inValue.Body.flagEventoEmergenza = flagEventoEmergenza;
            inValue.Body.flagEventoFarmaceutico = flagEventoFarmaceutico;
            inValue.Body.flagEventoRicovero = flagEventoRicovero;
            inValue.Body.flagEventoSpecialistico = flagEventoSpecialistico;
            inValue.Body.tipoOrdinamento = tipoOrdinamento;
            PridaLix.FSEServiceNew_old.getElencoEventiSanitariResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).getElencoEventiSanitari(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.getElencoEventiSanitariRicercaAvanzataResponse PridaLix.FSEServiceNew_old.FSE.getElencoEventiSanitariRicercaAvanzata(PridaLix.FSEServiceNew_old.getElencoEventiSanitariRicercaAvanzataRequest request) {
            return base.Channel.getElencoEventiSanitariRicercaAvanzata(request);
        }
        
        public PridaLix.FSEServiceNew_old.elencoEventiSanitariResponse getElencoEventiSanitariRicercaAvanzata(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codFiscaleAssistibile, string dataFine, string dataInizio, PridaLix.FSEServiceNew_old.eventoGrp eventoGrp, string flagEventoCertificato, string flagEventoEmergenza, string flagEventoFarmaceutico, string flagEventoRicovero, string flagEventoSpecialistico, string tipoOrdinamento) {
            PridaLix.FSEServiceNew_old.getElencoEventiSanitariRicercaAvanzataRequest inValue = new PridaLix.FSEServiceNew_old.getElencoEventiSanitariRicercaAvanzataRequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.getElencoEventiSanitariRicercaAvanzataRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codFiscaleAssistibile = codFiscaleAssistibile;
            inValue.Body.dataFine = dataFine;
            inValue.Body.dataInizio = dataInizio;
            inValue.Body.eventoGrp = eventoGrp;
            inValue.Body.flagEventoCertificato = flagEventoCertificato;
            inValue.Body.flagEventoEmergenza = flagEventoEmergenza;
            inValue.Body.flagEventoFarmaceutico = flagEventoFarmaceutico;
            inValue.Body.flagEventoRicovero = flagEventoRicovero;
            inValue.Body.flagEventoSpecialistico = flagEventoSpecialistico;
            inValue.Body.tipoOrdinamento = tipoOrdinamento;
            PridaLix.FSEServiceNew_old.getElencoEventiSanitariRicercaAvanzataResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).getElencoEventiSanitariRicercaAvanzata(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.getEventoEmergenzaResponse PridaLix.FSEServiceNew_old.FSE.getEventoEmergenza(PridaLix.FSEServiceNew_old.getEventoEmergenzaRequest request) {
            return base.Channel.getEventoEmergenza(request);
        }
        
        public PridaLix.FSEServiceNew_old.eventoEmergenzaResponse getEventoEmergenza(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codice) {
            PridaLix.FSEServiceNew_old.getEventoEmergenzaRequest inValue = new PridaLix.FSEServiceNew_old.getEventoEmergenzaRequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.getEventoEmergenzaRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codice = codice;
            PridaLix.FSEServiceNew_old.getEventoEmergenzaResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).getEventoEmergenza(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.getEventoFarmaceuticoResponse PridaLix.FSEServiceNew_old.FSE.getEventoFarmaceutico(PridaLix.FSEServiceNew_old.getEventoFarmaceuticoRequest request) {
            return base.Channel.getEventoFarmaceutico(request);
        }
        
        public PridaLix.FSEServiceNew_old.eventoFarmaceuticoResponse getEventoFarmaceutico(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codice) {
            PridaLix.FSEServiceNew_old.getEventoFarmaceuticoRequest inValue = new PridaLix.FSEServiceNew_old.getEventoFarmaceuticoRequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.getEventoFarmaceuticoRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codice = codice;
            PridaLix.FSEServiceNew_old.getEventoFarmaceuticoResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).getEventoFarmaceutico(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.getEventoRicoveroResponse PridaLix.FSEServiceNew_old.FSE.getEventoRicovero(PridaLix.FSEServiceNew_old.getEventoRicoveroRequest request) {
            return base.Channel.getEventoRicovero(request);
        }
        
        public PridaLix.FSEServiceNew_old.eventoRicoveroResponse getEventoRicovero(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codice) {
            PridaLix.FSEServiceNew_old.getEventoRicoveroRequest inValue = new PridaLix.FSEServiceNew_old.getEventoRicoveroRequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.getEventoRicoveroRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codice = codice;
            PridaLix.FSEServiceNew_old.getEventoRicoveroResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).getEventoRicovero(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.getEventoSpecialisticoResponse PridaLix.FSEServiceNew_old.FSE.getEventoSpecialistico(PridaLix.FSEServiceNew_old.getEventoSpecialisticoRequest request) {
            return base.Channel.getEventoSpecialistico(request);
        }
        
        public PridaLix.FSEServiceNew_old.eventoSpecialisticoResponse getEventoSpecialistico(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codice) {
            PridaLix.FSEServiceNew_old.getEventoSpecialisticoRequest inValue = new PridaLix.FSEServiceNew_old.getEventoSpecialisticoRequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.getEventoSpecialisticoRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codice = codice;
            PridaLix.FSEServiceNew_old.getEventoSpecialisticoResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).getEventoSpecialistico(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.setAssunzioneResponsabilitaResponse PridaLix.FSEServiceNew_old.FSE.setAssunzioneResponsabilita(PridaLix.FSEServiceNew_old.setAssunzioneResponsabilitaRequest request) {
            return base.Channel.setAssunzioneResponsabilita(request);
        }
        
        public PridaLix.FSEServiceNew_old.assunzioneResponsabilitaResponse setAssunzioneResponsabilita(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codEventoSanitario, string codFiscaleAssistibile, string descMotivo, string flagCosciente) {
            PridaLix.FSEServiceNew_old.setAssunzioneResponsabilitaRequest inValue = new PridaLix.FSEServiceNew_old.setAssunzioneResponsabilitaRequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.setAssunzioneResponsabilitaRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codEventoSanitario = codEventoSanitario;
            inValue.Body.codFiscaleAssistibile = codFiscaleAssistibile;
            inValue.Body.descMotivo = descMotivo;
            inValue.Body.flagCosciente = flagCosciente;
            PridaLix.FSEServiceNew_old.setAssunzioneResponsabilitaResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).setAssunzioneResponsabilita(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.setNotificaDisponibilitaEventoSanitarioResponse PridaLix.FSEServiceNew_old.FSE.setNotificaDisponibilitaEventoSanitario(PridaLix.FSEServiceNew_old.setNotificaDisponibilitaEventoSanitarioRequest request) {
            return base.Channel.setNotificaDisponibilitaEventoSanitario(request);
        }
        
        public PridaLix.FSEServiceNew_old.notificaDisponibilitaEventoSanitarioResponse setNotificaDisponibilitaEventoSanitario(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codDominio, string codFiscaleAssistibile, PridaLix.FSEServiceNew_old.eventoSanitarioGrp eventoSanitario_grp, string idEsternoEventoSanitario) {
            PridaLix.FSEServiceNew_old.setNotificaDisponibilitaEventoSanitarioRequest inValue = new PridaLix.FSEServiceNew_old.setNotificaDisponibilitaEventoSanitarioRequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.setNotificaDisponibilitaEventoSanitarioRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codDominio = codDominio;
            inValue.Body.codFiscaleAssistibile = codFiscaleAssistibile;
            inValue.Body.eventoSanitario_grp = eventoSanitario_grp;
            inValue.Body.idEsternoEventoSanitario = idEsternoEventoSanitario;
            PridaLix.FSEServiceNew_old.setNotificaDisponibilitaEventoSanitarioResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).setNotificaDisponibilitaEventoSanitario(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.FSEServiceNew_old.setNotificheSDOResponse PridaLix.FSEServiceNew_old.FSE.setNotificheSDO(PridaLix.FSEServiceNew_old.setNotificheSDORequest request) {
            return base.Channel.setNotificheSDO(request);
        }
        
        public PridaLix.FSEServiceNew_old.notificheSDOResponse setNotificheSDO(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, PridaLix.FSEServiceNew_old.elencoNotificheSDORequest elencoNotificheSDO) {
            PridaLix.FSEServiceNew_old.setNotificheSDORequest inValue = new PridaLix.FSEServiceNew_old.setNotificheSDORequest();
            inValue.Body = new PridaLix.FSEServiceNew_old.setNotificheSDORequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.elencoNotificheSDO = elencoNotificheSDO;
            PridaLix.FSEServiceNew_old.setNotificheSDOResponse retVal = ((PridaLix.FSEServiceNew_old.FSE)(this)).setNotificheSDO(inValue);
            return retVal.Body.@return;
        }
    }
}
