namespace PridaLix.CVPServiceDemat_old {
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CVPClient : System.ServiceModel.ClientBase<PridaLix.CVPServiceDemat_old.CVP>, PridaLix.CVPServiceDemat_old.CVP {
        
        public CVPClient() {
        }
        
        public CVPClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CVPClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CVPClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CVPClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.getArchivioAggiornatoResponse PridaLix.CVPServiceDemat_old.CVP.getArchivioAggiornato(PridaLix.CVPServiceDemat_old.getArchivioAggiornatoRequest request) {
            return base.Channel.getArchivioAggiornato(request);
        }
        
        public PridaLix.CVPServiceDemat_old.archivioAggiornatoResponse getArchivioAggiornato(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string tipoArchivio, string indiceOrdinamento1, string indiceOrdinamento2) {
            PridaLix.CVPServiceDemat_old.getArchivioAggiornatoRequest inValue = new PridaLix.CVPServiceDemat_old.getArchivioAggiornatoRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.getArchivioAggiornatoRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.tipoArchivio = tipoArchivio;
            inValue.Body.indiceOrdinamento1 = indiceOrdinamento1;
            inValue.Body.indiceOrdinamento2 = indiceOrdinamento2;
            PridaLix.CVPServiceDemat_old.getArchivioAggiornatoResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).getArchivioAggiornato(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.getErogazioniRegistrateSpecResponse PridaLix.CVPServiceDemat_old.CVP.getErogazioniRegistrateSpec(PridaLix.CVPServiceDemat_old.getErogazioniRegistrateSpecRequest request) {
            return base.Channel.getErogazioniRegistrateSpec(request);
        }
        
        public PridaLix.CVPServiceDemat_old.erogazioniRegistrateSpecResponse getErogazioniRegistrateSpec(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string dataErogazioneAl, string codBranca, string codFiscErogatore, string codStrutErogatrice, string dataErogazioneDal, string versione) {
            PridaLix.CVPServiceDemat_old.getErogazioniRegistrateSpecRequest inValue = new PridaLix.CVPServiceDemat_old.getErogazioniRegistrateSpecRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.getErogazioniRegistrateSpecRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.dataErogazioneAl = dataErogazioneAl;
            inValue.Body.codBranca = codBranca;
            inValue.Body.codFiscErogatore = codFiscErogatore;
            inValue.Body.codStrutErogatrice = codStrutErogatrice;
            inValue.Body.dataErogazioneDal = dataErogazioneDal;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.getErogazioniRegistrateSpecResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).getErogazioniRegistrateSpec(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.getPrescrizioniIdentificateResponse PridaLix.CVPServiceDemat_old.CVP.getPrescrizioniIdentificate(PridaLix.CVPServiceDemat_old.getPrescrizioniIdentificateRequest request) {
            return base.Channel.getPrescrizioniIdentificate(request);
        }
        
        public PridaLix.CVPServiceDemat_old.prescrizioniIdentificateResponse getPrescrizioniIdentificate(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string codStruttErog, string codFiscale, string codPrescrittore, string statoPrescr, string tipoPrescr, string dataEmissioneDal, string dataEmissioneAl, string dataErogazioneDal, string dataErogazioneAl, string versione) {
            PridaLix.CVPServiceDemat_old.getPrescrizioniIdentificateRequest inValue = new PridaLix.CVPServiceDemat_old.getPrescrizioniIdentificateRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.getPrescrizioniIdentificateRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codStruttErog = codStruttErog;
            inValue.Body.codFiscale = codFiscale;
            inValue.Body.codPrescrittore = codPrescrittore;
            inValue.Body.statoPrescr = statoPrescr;
            inValue.Body.tipoPrescr = tipoPrescr;
            inValue.Body.dataEmissioneDal = dataEmissioneDal;
            inValue.Body.dataEmissioneAl = dataEmissioneAl;
            inValue.Body.dataErogazioneDal = dataErogazioneDal;
            inValue.Body.dataErogazioneAl = dataErogazioneAl;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.getPrescrizioniIdentificateResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).getPrescrizioniIdentificate(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.getRicoveroResponse PridaLix.CVPServiceDemat_old.CVP.getRicovero(PridaLix.CVPServiceDemat_old.getRicoveroRequest request) {
            return base.Channel.getRicovero(request);
        }
        
        public PridaLix.CVPServiceDemat_old.ricoveroResponse getRicovero(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string annoRicovero, string nrNosologico, string codFiscale, string codSanitario) {
            PridaLix.CVPServiceDemat_old.getRicoveroRequest inValue = new PridaLix.CVPServiceDemat_old.getRicoveroRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.getRicoveroRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.annoRicovero = annoRicovero;
            inValue.Body.nrNosologico = nrNosologico;
            inValue.Body.codFiscale = codFiscale;
            inValue.Body.codSanitario = codSanitario;
            PridaLix.CVPServiceDemat_old.getRicoveroResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).getRicovero(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setAnnullaErogazioneFarmResponse PridaLix.CVPServiceDemat_old.CVP.setAnnullaErogazioneFarm(PridaLix.CVPServiceDemat_old.setAnnullaErogazioneFarmRequest request) {
            return base.Channel.setAnnullaErogazioneFarm(request);
        }
        
        public PridaLix.CVPServiceDemat_old.annullaErogazioneFarmResponse setAnnullaErogazioneFarm(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string IUP, string versione) {
            PridaLix.CVPServiceDemat_old.setAnnullaErogazioneFarmRequest inValue = new PridaLix.CVPServiceDemat_old.setAnnullaErogazioneFarmRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setAnnullaErogazioneFarmRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.IUP = IUP;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.setAnnullaErogazioneFarmResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setAnnullaErogazioneFarm(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setAnnullaErogazioneSpecResponse PridaLix.CVPServiceDemat_old.CVP.setAnnullaErogazioneSpec(PridaLix.CVPServiceDemat_old.setAnnullaErogazioneSpecRequest request) {
            return base.Channel.setAnnullaErogazioneSpec(request);
        }
        
        public PridaLix.CVPServiceDemat_old.annullaErogazioneSpecResponse setAnnullaErogazioneSpec(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string IUP, PridaLix.CVPServiceDemat_old.elencoPrestazioniErog elencoPrestazioniErog, string versione) {
            PridaLix.CVPServiceDemat_old.setAnnullaErogazioneSpecRequest inValue = new PridaLix.CVPServiceDemat_old.setAnnullaErogazioneSpecRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setAnnullaErogazioneSpecRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.IUP = IUP;
            inValue.Body.elencoPrestazioniErog = elencoPrestazioniErog;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.setAnnullaErogazioneSpecResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setAnnullaErogazioneSpec(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setAnnullaPrescrizioneResponse PridaLix.CVPServiceDemat_old.CVP.setAnnullaPrescrizione(PridaLix.CVPServiceDemat_old.setAnnullaPrescrizioneRequest request) {
            return base.Channel.setAnnullaPrescrizione(request);
        }
        
        public PridaLix.CVPServiceDemat_old.annullaPrescrizioneResponse setAnnullaPrescrizione(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string identificativoPrescrizione, string versione) {
            PridaLix.CVPServiceDemat_old.setAnnullaPrescrizioneRequest inValue = new PridaLix.CVPServiceDemat_old.setAnnullaPrescrizioneRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setAnnullaPrescrizioneRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.identificativoPrescrizione = identificativoPrescrizione;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.setAnnullaPrescrizioneResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setAnnullaPrescrizione(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setCambioStatoPrescrizioneResponse PridaLix.CVPServiceDemat_old.CVP.setCambioStatoPrescrizione(PridaLix.CVPServiceDemat_old.setCambioStatoPrescrizioneRequest request) {
            return base.Channel.setCambioStatoPrescrizione(request);
        }
        
        public PridaLix.CVPServiceDemat_old.cambioStatoPrescrizioneResponse setCambioStatoPrescrizione(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string codStrutturaErogatrice, string codNazionaleAziendaCup, string codStatoPrescrizione, string dataRiferimento, string identificativoPrescrizione, string codiceFiscale, string versione) {
            PridaLix.CVPServiceDemat_old.setCambioStatoPrescrizioneRequest inValue = new PridaLix.CVPServiceDemat_old.setCambioStatoPrescrizioneRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setCambioStatoPrescrizioneRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codStrutturaErogatrice = codStrutturaErogatrice;
            inValue.Body.codNazionaleAziendaCup = codNazionaleAziendaCup;
            inValue.Body.codStatoPrescrizione = codStatoPrescrizione;
            inValue.Body.dataRiferimento = dataRiferimento;
            inValue.Body.identificativoPrescrizione = identificativoPrescrizione;
            inValue.Body.codiceFiscale = codiceFiscale;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.setCambioStatoPrescrizioneResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setCambioStatoPrescrizione(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setRegistraAccettazioneRicoveroResponse PridaLix.CVPServiceDemat_old.CVP.setRegistraAccettazioneRicovero(PridaLix.CVPServiceDemat_old.setRegistraAccettazioneRicoveroRequest request) {
            return base.Channel.setRegistraAccettazioneRicovero(request);
        }
        
        public PridaLix.CVPServiceDemat_old.registraAccettazioneRicoveroResponse setRegistraAccettazioneRicovero(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string nrNosologico, string annoRicovero, PridaLix.CVPServiceDemat_old.istitutoRicoveroAmmissione istitutoRicoveroAmmissione, string origineRicovero, string dataAccettazioneRic, string regimeRicovero, string codTipoRicoveroOrdinario, string codMotivoRicovero, string codTraumatismoIntossicazione, string pesoNascita, PridaLix.CVPServiceDemat_old.prescrizioneAccettazioneRicovero prescrizioneRicovero) {
            PridaLix.CVPServiceDemat_old.setRegistraAccettazioneRicoveroRequest inValue = new PridaLix.CVPServiceDemat_old.setRegistraAccettazioneRicoveroRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setRegistraAccettazioneRicoveroRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.nrNosologico = nrNosologico;
            inValue.Body.annoRicovero = annoRicovero;
            inValue.Body.istitutoRicoveroAmmissione = istitutoRicoveroAmmissione;
            inValue.Body.origineRicovero = origineRicovero;
            inValue.Body.dataAccettazioneRic = dataAccettazioneRic;
            inValue.Body.regimeRicovero = regimeRicovero;
            inValue.Body.codTipoRicoveroOrdinario = codTipoRicoveroOrdinario;
            inValue.Body.codMotivoRicovero = codMotivoRicovero;
            inValue.Body.codTraumatismoIntossicazione = codTraumatismoIntossicazione;
            inValue.Body.pesoNascita = pesoNascita;
            inValue.Body.prescrizioneRicovero = prescrizioneRicovero;
            PridaLix.CVPServiceDemat_old.setRegistraAccettazioneRicoveroResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setRegistraAccettazioneRicovero(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setRegistraErogazioneRicoveroResponse PridaLix.CVPServiceDemat_old.CVP.setRegistraErogazioneRicovero(PridaLix.CVPServiceDemat_old.setRegistraErogazioneRicoveroRequest request) {
            return base.Channel.setRegistraErogazioneRicovero(request);
        }
        
        public PridaLix.CVPServiceDemat_old.registraErogazioneRicoveroResponse setRegistraErogazioneRicovero(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string dataDimissione, string nrNosologico, string annoRicovero, PridaLix.CVPServiceDemat_old.repartoDimissioneErogazione repartoDimissione, string modalitaDimissione, string riscontroAutoptico, string nrGiorniDH, PridaLix.CVPServiceDemat_old.assistito assistito) {
            PridaLix.CVPServiceDemat_old.setRegistraErogazioneRicoveroRequest inValue = new PridaLix.CVPServiceDemat_old.setRegistraErogazioneRicoveroRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setRegistraErogazioneRicoveroRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.dataDimissione = dataDimissione;
            inValue.Body.nrNosologico = nrNosologico;
            inValue.Body.annoRicovero = annoRicovero;
            inValue.Body.repartoDimissione = repartoDimissione;
            inValue.Body.modalitaDimissione = modalitaDimissione;
            inValue.Body.riscontroAutoptico = riscontroAutoptico;
            inValue.Body.nrGiorniDH = nrGiorniDH;
            inValue.Body.assistito = assistito;
            PridaLix.CVPServiceDemat_old.setRegistraErogazioneRicoveroResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setRegistraErogazioneRicovero(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setRegistraPrescrizioneResponse PridaLix.CVPServiceDemat_old.CVP.setRegistraPrescrizione(PridaLix.CVPServiceDemat_old.setRegistraPrescrizioneRequest request) {
            return base.Channel.setRegistraPrescrizione(request);
        }
        
        public PridaLix.CVPServiceDemat_old.registraPrescrizioneResponse setRegistraPrescrizione(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string prescrizione) {
            PridaLix.CVPServiceDemat_old.setRegistraPrescrizioneRequest inValue = new PridaLix.CVPServiceDemat_old.setRegistraPrescrizioneRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setRegistraPrescrizioneRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.prescrizione = prescrizione;
            PridaLix.CVPServiceDemat_old.setRegistraPrescrizioneResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setRegistraPrescrizione(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setRegistraErogazioneSpecResponse PridaLix.CVPServiceDemat_old.CVP.setRegistraErogazioneSpec(PridaLix.CVPServiceDemat_old.setRegistraErogazioneSpecRequest request) {
            return base.Channel.setRegistraErogazioneSpec(request);
        }
        
        public PridaLix.CVPServiceDemat_old.registraErogazioneSpecResponse setRegistraErogazioneSpec(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione) {
            PridaLix.CVPServiceDemat_old.setRegistraErogazioneSpecRequest inValue = new PridaLix.CVPServiceDemat_old.setRegistraErogazioneSpecRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setRegistraErogazioneSpecRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.erogazione = erogazione;
            inValue.Body.tipoOperazione = tipoOperazione;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.setRegistraErogazioneSpecResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setRegistraErogazioneSpec(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setRegistraErogazioneFarmResponse PridaLix.CVPServiceDemat_old.CVP.setRegistraErogazioneFarm(PridaLix.CVPServiceDemat_old.setRegistraErogazioneFarmRequest request) {
            return base.Channel.setRegistraErogazioneFarm(request);
        }
        
        public PridaLix.CVPServiceDemat_old.registraErogazioneFarmResponse setRegistraErogazioneFarm(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione) {
            PridaLix.CVPServiceDemat_old.setRegistraErogazioneFarmRequest inValue = new PridaLix.CVPServiceDemat_old.setRegistraErogazioneFarmRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setRegistraErogazioneFarmRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.erogazione = erogazione;
            inValue.Body.tipoOperazione = tipoOperazione;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.setRegistraErogazioneFarmResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setRegistraErogazioneFarm(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.getPrescrizioneIdentificataResponse PridaLix.CVPServiceDemat_old.CVP.getPrescrizioneIdentificata(PridaLix.CVPServiceDemat_old.getPrescrizioneIdentificataRequest request) {
            return base.Channel.getPrescrizioneIdentificata(request);
        }
        
        public PridaLix.CVPServiceDemat_old.prescrizioneIdentificataResponse getPrescrizioneIdentificata(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione, string tipoOperazione) {
            PridaLix.CVPServiceDemat_old.getPrescrizioneIdentificataRequest inValue = new PridaLix.CVPServiceDemat_old.getPrescrizioneIdentificataRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.getPrescrizioneIdentificataRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codiceFiscale = codiceFiscale;
            inValue.Body.codiceSanitario = codiceSanitario;
            inValue.Body.identificativoRicetta = identificativoRicetta;
            inValue.Body.versione = versione;
            inValue.Body.tipoOperazione = tipoOperazione;
            PridaLix.CVPServiceDemat_old.getPrescrizioneIdentificataResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).getPrescrizioneIdentificata(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.getPrescrizioneFirmataResponse PridaLix.CVPServiceDemat_old.CVP.getPrescrizioneFirmata(PridaLix.CVPServiceDemat_old.getPrescrizioneFirmataRequest request) {
            return base.Channel.getPrescrizioneFirmata(request);
        }
        
        public PridaLix.CVPServiceDemat_old.prescrizioneFirmataResponse getPrescrizioneFirmata(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione) {
            PridaLix.CVPServiceDemat_old.getPrescrizioneFirmataRequest inValue = new PridaLix.CVPServiceDemat_old.getPrescrizioneFirmataRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.getPrescrizioneFirmataRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codiceFiscale = codiceFiscale;
            inValue.Body.codiceSanitario = codiceSanitario;
            inValue.Body.identificativoRicetta = identificativoRicetta;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.getPrescrizioneFirmataResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).getPrescrizioneFirmata(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareSpecResponse PridaLix.CVPServiceDemat_old.CVP.getPrescrizioneDaErogareSpec(PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareSpecRequest request) {
            return base.Channel.getPrescrizioneDaErogareSpec(request);
        }
        
        public string getPrescrizioneDaErogareSpec(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string identificativoRicetta, string versione) {
            PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareSpecRequest inValue = new PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareSpecRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareSpecRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.identificativoRicetta = identificativoRicetta;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareSpecResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).getPrescrizioneDaErogareSpec(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareFarmResponse PridaLix.CVPServiceDemat_old.CVP.getPrescrizioneDaErogareFarm(PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareFarmRequest request) {
            return base.Channel.getPrescrizioneDaErogareFarm(request);
        }
        
        public string getPrescrizioneDaErogareFarm(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string identificativoRicetta, string versione) {
            PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareFarmRequest inValue = new PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareFarmRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareFarmRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.identificativoRicetta = identificativoRicetta;
            inValue.Body.versione = versione;
            PridaLix.CVPServiceDemat_old.getPrescrizioneDaErogareFarmResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).getPrescrizioneDaErogareFarm(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.chkPrescrizioneResponse PridaLix.CVPServiceDemat_old.CVP.chkPrescrizione(PridaLix.CVPServiceDemat_old.chkPrescrizioneRequest request) {
            return base.Channel.chkPrescrizione(request);
        }
        
        public PridaLix.CVPServiceDemat_old.checkPrescrizioneResponse chkPrescrizione(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, PridaLix.CVPServiceDemat_old.assistitoPrescrizione assistito, string tipologia, string dataPrescrizione, string identificativoRicetta, string iup, string codMedicoSostituito, string codMedicoPrescrittore, string codEsenzione, string annotazione, PridaLix.CVPServiceDemat_old.prestazioniPrescritte elencoPrestazioni, string flagCiclica, string codBranca, string relazioneRicovero, string richiestaRicovero, string versione, string tipoRic, string oscuramDati, string ricettaInterna, string tipoVisita, string dispReg, string indicazionePrescr, string classePriorita) {
            PridaLix.CVPServiceDemat_old.chkPrescrizioneRequest inValue = new PridaLix.CVPServiceDemat_old.chkPrescrizioneRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.chkPrescrizioneRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.assistito = assistito;
            inValue.Body.tipologia = tipologia;
            inValue.Body.dataPrescrizione = dataPrescrizione;
            inValue.Body.identificativoRicetta = identificativoRicetta;
            inValue.Body.iup = iup;
            inValue.Body.codMedicoSostituito = codMedicoSostituito;
            inValue.Body.codMedicoPrescrittore = codMedicoPrescrittore;
            inValue.Body.codEsenzione = codEsenzione;
            inValue.Body.annotazione = annotazione;
            inValue.Body.elencoPrestazioni = elencoPrestazioni;
            inValue.Body.flagCiclica = flagCiclica;
            inValue.Body.codBranca = codBranca;
            inValue.Body.relazioneRicovero = relazioneRicovero;
            inValue.Body.richiestaRicovero = richiestaRicovero;
            inValue.Body.versione = versione;
            inValue.Body.tipoRic = tipoRic;
            inValue.Body.oscuramDati = oscuramDati;
            inValue.Body.ricettaInterna = ricettaInterna;
            inValue.Body.tipoVisita = tipoVisita;
            inValue.Body.dispReg = dispReg;
            inValue.Body.indicazionePrescr = indicazionePrescr;
            inValue.Body.classePriorita = classePriorita;
            PridaLix.CVPServiceDemat_old.chkPrescrizioneResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).chkPrescrizione(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.chkAccettazioneRicResponse PridaLix.CVPServiceDemat_old.CVP.chkAccettazioneRic(PridaLix.CVPServiceDemat_old.chkAccettazioneRicRequest request) {
            return base.Channel.chkAccettazioneRic(request);
        }
        
        public PridaLix.CVPServiceDemat_old.checkAccettazioneRicResponse chkAccettazioneRic(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string nrNosologico, string annoRicovero, PridaLix.CVPServiceDemat_old.istitutoRicoveroAmmissione istitutoRicoveroAmmissione, string origineRicovero, string dataAccettazioneRic, string regimeRicovero, string codTipoRicoveroOrdinario, string codMotivoRicovero, string codTraumatismoIntossicazione, string pesoNascita, PridaLix.CVPServiceDemat_old.prescrizioneAccettazioneRicovero prescrizioneRicovero) {
            PridaLix.CVPServiceDemat_old.chkAccettazioneRicRequest inValue = new PridaLix.CVPServiceDemat_old.chkAccettazioneRicRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.chkAccettazioneRicRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.nrNosologico = nrNosologico;
            inValue.Body.annoRicovero = annoRicovero;
            inValue.Body.istitutoRicoveroAmmissione = istitutoRicoveroAmmissione;
            inValue.Body.origineRicovero = origineRicovero;
            inValue.Body.dataAccettazioneRic = dataAccettazioneRic;
            inValue.Body.regimeRicovero = regimeRicovero;
            inValue.Body.codTipoRicoveroOrdinario = codTipoRicoveroOrdinario;
            inValue.Body.codMotivoRicovero = codMotivoRicovero;
            inValue.Body.codTraumatismoIntossicazione = codTraumatismoIntossicazione;
            inValue.Body.pesoNascita = pesoNascita;
            inValue.Body.prescrizioneRicovero = prescrizioneRicovero;
            PridaLix.CVPServiceDemat_old.chkAccettazioneRicResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).chkAccettazioneRic(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.chkErogazioneFarmResponse PridaLix.CVPServiceDemat_old.CVP.chkErogazioneFarm(PridaLix.CVPServiceDemat_old.chkErogazioneFarmRequest request) {
            return base.Channel.chkErogazioneFarm(request);
        }
        
        public PridaLix.CVPServiceDemat_old.checkErogazioneFarmResponse chkErogazioneFarm(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string flagInAnagrafe, string identificativoAssistito, string codiceSanitario, string naturaPrescrizione, string statoPrescrizione, string dataPrescrizione, string IUP, string identificativoRicetta, string codMedicoPrescrittore, string codEsenzione, PridaLix.CVPServiceDemat_old.prestazioniPrescritte elencoPrestazioniPrescritte, PridaLix.CVPServiceDemat_old.elencoFarmaciErog elencoFarmaciErog, string farmacia, string dataSpedizione, string ticket, string dirittoNotturno) {
            PridaLix.CVPServiceDemat_old.chkErogazioneFarmRequest inValue = new PridaLix.CVPServiceDemat_old.chkErogazioneFarmRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.chkErogazioneFarmRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.flagInAnagrafe = flagInAnagrafe;
            inValue.Body.identificativoAssistito = identificativoAssistito;
            inValue.Body.codiceSanitario = codiceSanitario;
            inValue.Body.naturaPrescrizione = naturaPrescrizione;
            inValue.Body.statoPrescrizione = statoPrescrizione;
            inValue.Body.dataPrescrizione = dataPrescrizione;
            inValue.Body.IUP = IUP;
            inValue.Body.identificativoRicetta = identificativoRicetta;
            inValue.Body.codMedicoPrescrittore = codMedicoPrescrittore;
            inValue.Body.codEsenzione = codEsenzione;
            inValue.Body.elencoPrestazioniPrescritte = elencoPrestazioniPrescritte;
            inValue.Body.elencoFarmaciErog = elencoFarmaciErog;
            inValue.Body.farmacia = farmacia;
            inValue.Body.dataSpedizione = dataSpedizione;
            inValue.Body.ticket = ticket;
            inValue.Body.dirittoNotturno = dirittoNotturno;
            PridaLix.CVPServiceDemat_old.chkErogazioneFarmResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).chkErogazioneFarm(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.chkErogazioneRicResponse PridaLix.CVPServiceDemat_old.CVP.chkErogazioneRic(PridaLix.CVPServiceDemat_old.chkErogazioneRicRequest request) {
            return base.Channel.chkErogazioneRic(request);
        }
        
        public PridaLix.CVPServiceDemat_old.checkErogazioneRicResponse chkErogazioneRic(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string flagInAnagrafe, string codFiscaleAssInAnagrafe, string codSanitarioAssFuoriAnagrafe, string nrGiorniDH, string nrNosologico, string annoRicovero, string dataDimissione, string codModalitaDim, string codRiscontroAutoptico, string codSpecialitaClinicaRep, string progressivoRep, string codIstitutoRicovero) {
            PridaLix.CVPServiceDemat_old.chkErogazioneRicRequest inValue = new PridaLix.CVPServiceDemat_old.chkErogazioneRicRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.chkErogazioneRicRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.flagInAnagrafe = flagInAnagrafe;
            inValue.Body.codFiscaleAssInAnagrafe = codFiscaleAssInAnagrafe;
            inValue.Body.codSanitarioAssFuoriAnagrafe = codSanitarioAssFuoriAnagrafe;
            inValue.Body.nrGiorniDH = nrGiorniDH;
            inValue.Body.nrNosologico = nrNosologico;
            inValue.Body.annoRicovero = annoRicovero;
            inValue.Body.dataDimissione = dataDimissione;
            inValue.Body.codModalitaDim = codModalitaDim;
            inValue.Body.codRiscontroAutoptico = codRiscontroAutoptico;
            inValue.Body.codSpecialitaClinicaRep = codSpecialitaClinicaRep;
            inValue.Body.progressivoRep = progressivoRep;
            inValue.Body.codIstitutoRicovero = codIstitutoRicovero;
            PridaLix.CVPServiceDemat_old.chkErogazioneRicResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).chkErogazioneRic(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.chkErogazioneSpecResponse PridaLix.CVPServiceDemat_old.CVP.chkErogazioneSpec(PridaLix.CVPServiceDemat_old.chkErogazioneSpecRequest request) {
            return base.Channel.chkErogazioneSpec(request);
        }
        
        public PridaLix.CVPServiceDemat_old.checkErogazioneSpecResponse chkErogazioneSpec(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string flagInAnagrafe, string identificativoAssistito, string codiceSanitario, string sesso, string naturaPrescrizione, string statoPrescrizione, string dataPrescrizione, string dataScadenza, string IUP, string identificativoRicetta, string codMedicoPrescrittore, string flagCiclica, string codBranca, string codPrioritaPrestazione, string codEsenzione, string codEsenzioneErogazione, PridaLix.CVPServiceDemat_old.prestazioniPrescritte elencoPrestazioniPrescritte, PridaLix.CVPServiceDemat_old.elencoPrestazioniErog elencoPrestazioniErog, string codErogatore, string codFiscErogatore, string codStrutturaErogatrice, string dataErogazione, string ticket) {
            PridaLix.CVPServiceDemat_old.chkErogazioneSpecRequest inValue = new PridaLix.CVPServiceDemat_old.chkErogazioneSpecRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.chkErogazioneSpecRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.flagInAnagrafe = flagInAnagrafe;
            inValue.Body.identificativoAssistito = identificativoAssistito;
            inValue.Body.codiceSanitario = codiceSanitario;
            inValue.Body.sesso = sesso;
            inValue.Body.naturaPrescrizione = naturaPrescrizione;
            inValue.Body.statoPrescrizione = statoPrescrizione;
            inValue.Body.dataPrescrizione = dataPrescrizione;
            inValue.Body.dataScadenza = dataScadenza;
            inValue.Body.IUP = IUP;
            inValue.Body.identificativoRicetta = identificativoRicetta;
            inValue.Body.codMedicoPrescrittore = codMedicoPrescrittore;
            inValue.Body.flagCiclica = flagCiclica;
            inValue.Body.codBranca = codBranca;
            inValue.Body.codPrioritaPrestazione = codPrioritaPrestazione;
            inValue.Body.codEsenzione = codEsenzione;
            inValue.Body.codEsenzioneErogazione = codEsenzioneErogazione;
            inValue.Body.elencoPrestazioniPrescritte = elencoPrestazioniPrescritte;
            inValue.Body.elencoPrestazioniErog = elencoPrestazioniErog;
            inValue.Body.codErogatore = codErogatore;
            inValue.Body.codFiscErogatore = codFiscErogatore;
            inValue.Body.codStrutturaErogatrice = codStrutturaErogatrice;
            inValue.Body.dataErogazione = dataErogazione;
            inValue.Body.ticket = ticket;
            PridaLix.CVPServiceDemat_old.chkErogazioneSpecResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).chkErogazioneSpec(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.getNreRichiestaLottoResponse PridaLix.CVPServiceDemat_old.CVP.getNreRichiestaLotto(PridaLix.CVPServiceDemat_old.getNreRichiestaLottoRequest request) {
            return base.Channel.getNreRichiestaLotto(request);
        }
        
        public PridaLix.CVPServiceDemat_old.nreRichiestaLottoResponse getNreRichiestaLotto(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo) {
            PridaLix.CVPServiceDemat_old.getNreRichiestaLottoRequest inValue = new PridaLix.CVPServiceDemat_old.getNreRichiestaLottoRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.getNreRichiestaLottoRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            PridaLix.CVPServiceDemat_old.getNreRichiestaLottoResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).getNreRichiestaLotto(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.CVPServiceDemat_old.setSospendiErogazioneRilasciaPrescrizioneResponse PridaLix.CVPServiceDemat_old.CVP.setSospendiErogazioneRilasciaPrescrizione(PridaLix.CVPServiceDemat_old.setSospendiErogazioneRilasciaPrescrizioneRequest request) {
            return base.Channel.setSospendiErogazioneRilasciaPrescrizione(request);
        }
        
        public PridaLix.CVPServiceDemat_old.sospendiErogazioneRilasciaPrescrizioneResponse setSospendiErogazioneRilasciaPrescrizione(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string identificativoPrescrizione, string cfAssistito, string tipoOperazione) {
            PridaLix.CVPServiceDemat_old.setSospendiErogazioneRilasciaPrescrizioneRequest inValue = new PridaLix.CVPServiceDemat_old.setSospendiErogazioneRilasciaPrescrizioneRequest();
            inValue.Body = new PridaLix.CVPServiceDemat_old.setSospendiErogazioneRilasciaPrescrizioneRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.identificativoPrescrizione = identificativoPrescrizione;
            inValue.Body.cfAssistito = cfAssistito;
            inValue.Body.tipoOperazione = tipoOperazione;
            PridaLix.CVPServiceDemat_old.setSospendiErogazioneRilasciaPrescrizioneResponse retVal = ((PridaLix.CVPServiceDemat_old.CVP)(this)).setSospendiErogazioneRilasciaPrescrizione(inValue);
            return retVal.Body.@return;
        }
    }
}
