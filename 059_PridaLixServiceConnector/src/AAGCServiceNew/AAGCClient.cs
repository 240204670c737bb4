namespace PridaLix.ServiceConnector.AAGCServiceNew {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AAGCClient : System.ServiceModel.ClientBase<AAGC>, AAGC {
        
        public AAGCClient() {
        }
        
        public AAGCClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AAGCClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AAGCClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AAGCClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public esenzioniAttiveResponse getEsenzioniAttive(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codFiscale, string dataRiferimento) {
            return base.Channel.getEsenzioniAttive(datiOperatore, datiApplicativo, codFiscale, dataRiferimento);
        }
        
        public System.Threading.Tasks.Task<esenzioniAttiveResponse> getEsenzioniAttiveAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codFiscale, string dataRiferimento) {
            return base.Channel.getEsenzioniAttiveAsync(datiOperatore, datiApplicativo, codFiscale, dataRiferimento);
        }
        
        public setInsertBilancioDiSaluteMedicoPLSResponseReturn setInsertBilancioDiSaluteMedicoPLS(datiOperatore datiOperatore, datiApplicativo datiApplicativo, insertBilancioDiSaluteRequest filtriRequest) {
            return base.Channel.setInsertBilancioDiSaluteMedicoPLS(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public System.Threading.Tasks.Task<setInsertBilancioDiSaluteMedicoPLSResponseReturn> setInsertBilancioDiSaluteMedicoPLSAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, insertBilancioDiSaluteRequest filtriRequest) {
            return base.Channel.setInsertBilancioDiSaluteMedicoPLSAsync(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public listaScelteRevocheResponse getListaScelteRevoche(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceMedico, string dataInizioPeriodo, string dataFinePeriodo) {
            return base.Channel.getListaScelteRevoche(datiOperatore, datiApplicativo, codiceMedico, dataInizioPeriodo, dataFinePeriodo);
        }
        
        public System.Threading.Tasks.Task<listaScelteRevocheResponse> getListaScelteRevocheAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceMedico, string dataInizioPeriodo, string dataFinePeriodo) {
            return base.Channel.getListaScelteRevocheAsync(datiOperatore, datiApplicativo, codiceMedico, dataInizioPeriodo, dataFinePeriodo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setElencoAssistibiliPianoECareResponse AAGC.setElencoAssistibiliPianoECare(setElencoAssistibiliPianoECareRequest request) {
            return base.Channel.setElencoAssistibiliPianoECare(request);
        }
        
        public setAssistitiPianoECareResponse setElencoAssistibiliPianoECare(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceRegionale, assistitoPianoECareValidArruolRequest[] assistitiInviatiPianoECare, string totaleAssistitiInviati) {
            setElencoAssistibiliPianoECareRequest inValue = new setElencoAssistibiliPianoECareRequest();
            inValue.datiOperatore = datiOperatore;
            inValue.datiApplicativo = datiApplicativo;
            inValue.codiceRegionale = codiceRegionale;
            inValue.assistitiInviatiPianoECare = assistitiInviatiPianoECare;
            inValue.totaleAssistitiInviati = totaleAssistitiInviati;
            setElencoAssistibiliPianoECareResponse retVal = ((AAGC)(this)).setElencoAssistibiliPianoECare(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setElencoAssistibiliPianoECareResponse> AAGC.setElencoAssistibiliPianoECareAsync(setElencoAssistibiliPianoECareRequest request) {
            return base.Channel.setElencoAssistibiliPianoECareAsync(request);
        }
        
        public System.Threading.Tasks.Task<setElencoAssistibiliPianoECareResponse> setElencoAssistibiliPianoECareAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceRegionale, assistitoPianoECareValidArruolRequest[] assistitiInviatiPianoECare, string totaleAssistitiInviati) {
            setElencoAssistibiliPianoECareRequest inValue = new setElencoAssistibiliPianoECareRequest();
            inValue.datiOperatore = datiOperatore;
            inValue.datiApplicativo = datiApplicativo;
            inValue.codiceRegionale = codiceRegionale;
            inValue.assistitiInviatiPianoECare = assistitiInviatiPianoECare;
            inValue.totaleAssistitiInviati = totaleAssistitiInviati;
            return ((AAGC)(this)).setElencoAssistibiliPianoECareAsync(inValue);
        }
        
        public listaEsentiResponse getListaEsenti(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codRegionale) {
            return base.Channel.getListaEsenti(datiOperatore, datiApplicativo, codRegionale);
        }
        
        public System.Threading.Tasks.Task<listaEsentiResponse> getListaEsentiAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codRegionale) {
            return base.Channel.getListaEsentiAsync(datiOperatore, datiApplicativo, codRegionale);
        }
        
        public listaAssistitiMedicoResponse getListaAssistitiMedico(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceMedico, string dataRiferimento) {
            return base.Channel.getListaAssistitiMedico(datiOperatore, datiApplicativo, codiceMedico, dataRiferimento);
        }
        
        public System.Threading.Tasks.Task<listaAssistitiMedicoResponse> getListaAssistitiMedicoAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceMedico, string dataRiferimento) {
            return base.Channel.getListaAssistitiMedicoAsync(datiOperatore, datiApplicativo, codiceMedico, dataRiferimento);
        }
        
        public assistibileGetAssistibileInAnagrafe getAssistibileInAnagrafe(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codAssistito, string dataRiferimento) {
            return base.Channel.getAssistibileInAnagrafe(datiOperatore, datiApplicativo, codAssistito, dataRiferimento);
        }
        
        public System.Threading.Tasks.Task<assistibileGetAssistibileInAnagrafe> getAssistibileInAnagrafeAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codAssistito, string dataRiferimento) {
            return base.Channel.getAssistibileInAnagrafeAsync(datiOperatore, datiApplicativo, codAssistito, dataRiferimento);
        }
        
        public getElencoPAIResponseReturn getElencoPAI(datiOperatore datiOperatore, datiApplicativo datiApplicativo, elencoPAIRequest filtriRequest) {
            return base.Channel.getElencoPAI(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public System.Threading.Tasks.Task<getElencoPAIResponseReturn> getElencoPAIAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, elencoPAIRequest filtriRequest) {
            return base.Channel.getElencoPAIAsync(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public getPianoAssistenzialeDomiciliareResponseReturn getPianoAssistenzialeDomiciliare(datiOperatore datiOperatore, datiApplicativo datiApplicativo, pianoAssistenzialeResidenzialeRequest filtriRequest) {
            return base.Channel.getPianoAssistenzialeDomiciliare(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public System.Threading.Tasks.Task<getPianoAssistenzialeDomiciliareResponseReturn> getPianoAssistenzialeDomiciliareAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, pianoAssistenzialeResidenzialeRequest filtriRequest) {
            return base.Channel.getPianoAssistenzialeDomiciliareAsync(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public setAccessoDomiciliareResponseReturn setAccessoDomiciliare(datiOperatore datiOperatore, datiApplicativo datiApplicativo, accessoDomiciliareRequest filtriRequest) {
            return base.Channel.setAccessoDomiciliare(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public System.Threading.Tasks.Task<setAccessoDomiciliareResponseReturn> setAccessoDomiciliareAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, accessoDomiciliareRequest filtriRequest) {
            return base.Channel.setAccessoDomiciliareAsync(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public setVaccinazioneResItem setVaccinazione(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string tipologiaErogatore, string codiceStruttura, string codiceFiscaleAssistito, string condizioneRischio, string categoriaRischio, string codiceAIC, string viaSomministrazione, string numeroLotto, string scadenzaLotto, string modalitaPagamento, string dataSomministrazione, string sitoInoculazione, string oscuramentoFSE, statoGravidanzaItem statoGravidanza, string somministrazioneDomiciliare, string numeroCellulare, string contattoMail) {
            return base.Channel.setVaccinazione(datiOperatore, datiApplicativo, codiceFiscaleVaccinatore, tipologiaErogatore, codiceStruttura, codiceFiscaleAssistito, condizioneRischio, categoriaRischio, codiceAIC, viaSomministrazione, numeroLotto, scadenzaLotto, modalitaPagamento, dataSomministrazione, sitoInoculazione, oscuramentoFSE, statoGravidanza, somministrazioneDomiciliare, numeroCellulare, contattoMail);
        }
        
        public System.Threading.Tasks.Task<setVaccinazioneResItem> setVaccinazioneAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string tipologiaErogatore, string codiceStruttura, string codiceFiscaleAssistito, string condizioneRischio, string categoriaRischio, string codiceAIC, string viaSomministrazione, string numeroLotto, string scadenzaLotto, string modalitaPagamento, string dataSomministrazione, string sitoInoculazione, string oscuramentoFSE, statoGravidanzaItem statoGravidanza, string somministrazioneDomiciliare, string numeroCellulare, string contattoMail) {
            return base.Channel.setVaccinazioneAsync(datiOperatore, datiApplicativo, codiceFiscaleVaccinatore, tipologiaErogatore, codiceStruttura, codiceFiscaleAssistito, condizioneRischio, categoriaRischio, codiceAIC, viaSomministrazione, numeroLotto, scadenzaLotto, modalitaPagamento, dataSomministrazione, sitoInoculazione, oscuramentoFSE, statoGravidanza, somministrazioneDomiciliare, numeroCellulare, contattoMail);
        }
        
        public elencoAssistibiliPianoECare getElencoAssistibiliPianoECare(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceRegionale) {
            return base.Channel.getElencoAssistibiliPianoECare(datiOperatore, datiApplicativo, codiceRegionale);
        }
        
        public System.Threading.Tasks.Task<elencoAssistibiliPianoECare> getElencoAssistibiliPianoECareAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceRegionale) {
            return base.Channel.getElencoAssistibiliPianoECareAsync(datiOperatore, datiApplicativo, codiceRegionale);
        }
        
        public annullaPianoTerapeuticoDemResponse setAnnullaPianoTerapeuticoDem(datiOperatore datiOperatore, datiApplicativo datiApplicativo, setAnnullaPianoTerapeuticoDem2 filtriRequest) {
            return base.Channel.setAnnullaPianoTerapeuticoDem(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public System.Threading.Tasks.Task<annullaPianoTerapeuticoDemResponse> setAnnullaPianoTerapeuticoDemAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, setAnnullaPianoTerapeuticoDem2 filtriRequest) {
            return base.Channel.setAnnullaPianoTerapeuticoDemAsync(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public getMovimentiLottoResponseItem getMovimentiLotto(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string dataInizio, string dataFine) {
            return base.Channel.getMovimentiLotto(datiOperatore, datiApplicativo, codiceFiscaleVaccinatore, dataInizio, dataFine);
        }
        
        public System.Threading.Tasks.Task<getMovimentiLottoResponseItem> getMovimentiLottoAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string dataInizio, string dataFine) {
            return base.Channel.getMovimentiLottoAsync(datiOperatore, datiApplicativo, codiceFiscaleVaccinatore, dataInizio, dataFine);
        }
        
        public deleteMovimentoLottoResItem deleteMovimentoLotto(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string idMovimentoLotto, string codiceFiscaleVaccinatore) {
            return base.Channel.deleteMovimentoLotto(datiOperatore, datiApplicativo, idMovimentoLotto, codiceFiscaleVaccinatore);
        }
        
        public System.Threading.Tasks.Task<deleteMovimentoLottoResItem> deleteMovimentoLottoAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string idMovimentoLotto, string codiceFiscaleVaccinatore) {
            return base.Channel.deleteMovimentoLottoAsync(datiOperatore, datiApplicativo, idMovimentoLotto, codiceFiscaleVaccinatore);
        }
        
        public updateMovimentoLottoResItem updateMovimentoLotto(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string idMovimentoLotto, string codiceFiscaleVaccinatore, string dataMovimento, string codiceAIC, string numeroLotto, string scadenzaLotto, string causale, string quantita) {
            return base.Channel.updateMovimentoLotto(datiOperatore, datiApplicativo, idMovimentoLotto, codiceFiscaleVaccinatore, dataMovimento, codiceAIC, numeroLotto, scadenzaLotto, causale, quantita);
        }
        
        public System.Threading.Tasks.Task<updateMovimentoLottoResItem> updateMovimentoLottoAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string idMovimentoLotto, string codiceFiscaleVaccinatore, string dataMovimento, string codiceAIC, string numeroLotto, string scadenzaLotto, string causale, string quantita) {
            return base.Channel.updateMovimentoLottoAsync(datiOperatore, datiApplicativo, idMovimentoLotto, codiceFiscaleVaccinatore, dataMovimento, codiceAIC, numeroLotto, scadenzaLotto, causale, quantita);
        }
        
        public setMovimentoLottoResItem setMovimentoLotto(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string dataMovimento, string codiceAIC, string numeroLotto, string scadenzaLotto, string causale, string quantita) {
            return base.Channel.setMovimentoLotto(datiOperatore, datiApplicativo, codiceFiscaleVaccinatore, dataMovimento, codiceAIC, numeroLotto, scadenzaLotto, causale, quantita);
        }
        
        public System.Threading.Tasks.Task<setMovimentoLottoResItem> setMovimentoLottoAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string dataMovimento, string codiceAIC, string numeroLotto, string scadenzaLotto, string causale, string quantita) {
            return base.Channel.setMovimentoLottoAsync(datiOperatore, datiApplicativo, codiceFiscaleVaccinatore, dataMovimento, codiceAIC, numeroLotto, scadenzaLotto, causale, quantita);
        }
        
        public assistibiliResponse getAssistibili(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codFiscale, string codSanitario, filtroGrp filtro_grp) {
            return base.Channel.getAssistibili(datiOperatore, datiApplicativo, codFiscale, codSanitario, filtro_grp);
        }
        
        public System.Threading.Tasks.Task<assistibiliResponse> getAssistibiliAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codFiscale, string codSanitario, filtroGrp filtro_grp) {
            return base.Channel.getAssistibiliAsync(datiOperatore, datiApplicativo, codFiscale, codSanitario, filtro_grp);
        }
        
        public getElencoPAIDomiciliareResponseReturn getElencoPAIDomiciliare(datiOperatore datiOperatore, datiApplicativo datiApplicativo, getElencoPAIDomiciliareCriteriRicerca criteriRicerca) {
            return base.Channel.getElencoPAIDomiciliare(datiOperatore, datiApplicativo, criteriRicerca);
        }
        
        public System.Threading.Tasks.Task<getElencoPAIDomiciliareResponseReturn> getElencoPAIDomiciliareAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, getElencoPAIDomiciliareCriteriRicerca criteriRicerca) {
            return base.Channel.getElencoPAIDomiciliareAsync(datiOperatore, datiApplicativo, criteriRicerca);
        }
        
        public updateVaccinazioneResItem updateVaccinazione(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string idVaccinazione, string codiceFiscaleVaccinatore, string tipologiaErogatore, string codiceStruttura, string codiceFiscaleAssistito, string condizioneRischio, string categoriaRischio, string codiceAIC, string viaSomministrazione, string numeroLotto, string scadenzaLotto, string modalitaPagamento, string dataSomministrazione, string sitoInoculazione, string oscuramentoFSE, statoGravidanzaItem statoGravidanza, string somministrazioneDomiciliare, string numeroCellulare, string contattoMail) {
            return base.Channel.updateVaccinazione(datiOperatore, datiApplicativo, idVaccinazione, codiceFiscaleVaccinatore, tipologiaErogatore, codiceStruttura, codiceFiscaleAssistito, condizioneRischio, categoriaRischio, codiceAIC, viaSomministrazione, numeroLotto, scadenzaLotto, modalitaPagamento, dataSomministrazione, sitoInoculazione, oscuramentoFSE, statoGravidanza, somministrazioneDomiciliare, numeroCellulare, contattoMail);
        }
        
        public System.Threading.Tasks.Task<updateVaccinazioneResItem> updateVaccinazioneAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string idVaccinazione, string codiceFiscaleVaccinatore, string tipologiaErogatore, string codiceStruttura, string codiceFiscaleAssistito, string condizioneRischio, string categoriaRischio, string codiceAIC, string viaSomministrazione, string numeroLotto, string scadenzaLotto, string modalitaPagamento, string dataSomministrazione, string sitoInoculazione, string oscuramentoFSE, statoGravidanzaItem statoGravidanza, string somministrazioneDomiciliare, string numeroCellulare, string contattoMail) {
            return base.Channel.updateVaccinazioneAsync(datiOperatore, datiApplicativo, idVaccinazione, codiceFiscaleVaccinatore, tipologiaErogatore, codiceStruttura, codiceFiscaleAssistito, condizioneRischio, categoriaRischio, codiceAIC, viaSomministrazione, numeroLotto, scadenzaLotto, modalitaPagamento, dataSomministrazione, sitoInoculazione, oscuramentoFSE, statoGravidanza, somministrazioneDomiciliare, numeroCellulare, contattoMail);
        }
        
        public deleteVaccinazioneResItem deleteVaccinazione(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string idVaccinazione, string codiceFiscaleVaccinatore) {
            return base.Channel.deleteVaccinazione(datiOperatore, datiApplicativo, idVaccinazione, codiceFiscaleVaccinatore);
        }
        
        public System.Threading.Tasks.Task<deleteVaccinazioneResItem> deleteVaccinazioneAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string idVaccinazione, string codiceFiscaleVaccinatore) {
            return base.Channel.deleteVaccinazioneAsync(datiOperatore, datiApplicativo, idVaccinazione, codiceFiscaleVaccinatore);
        }
        
        public getVaccinazioniResponseItem getVaccinazioni(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscaleInvocante, string tipologiaErogatore, string codiceFiscaleAssistito) {
            return base.Channel.getVaccinazioni(datiOperatore, datiApplicativo, codiceFiscaleInvocante, tipologiaErogatore, codiceFiscaleAssistito);
        }
        
        public System.Threading.Tasks.Task<getVaccinazioniResponseItem> getVaccinazioniAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscaleInvocante, string tipologiaErogatore, string codiceFiscaleAssistito) {
            return base.Channel.getVaccinazioniAsync(datiOperatore, datiApplicativo, codiceFiscaleInvocante, tipologiaErogatore, codiceFiscaleAssistito);
        }
        
        public getElencoPianoTerapeuticoDemResponse getElencoPianoTerapeutico(datiOperatore datiOperatore, datiApplicativo datiApplicativo, getElencoPianoTerapeuticoDemRequest filtriRequest) {
            return base.Channel.getElencoPianoTerapeutico(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public System.Threading.Tasks.Task<getElencoPianoTerapeuticoDemResponse> getElencoPianoTerapeuticoAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, getElencoPianoTerapeuticoDemRequest filtriRequest) {
            return base.Channel.getElencoPianoTerapeuticoAsync(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public pianoTerapeuticoDemResponse getPianoTerapeuticoDem(datiOperatore datiOperatore, datiApplicativo datiApplicativo, getPianoTerapeuticoDem2 filtriRequest) {
            return base.Channel.getPianoTerapeuticoDem(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public System.Threading.Tasks.Task<pianoTerapeuticoDemResponse> getPianoTerapeuticoDemAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, getPianoTerapeuticoDem2 filtriRequest) {
            return base.Channel.getPianoTerapeuticoDemAsync(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public updatePianoTerapeuticoDemResponse setPianoTerapeuticoDem(datiOperatore datiOperatore, datiApplicativo datiApplicativo, setPianoTerapeuticoDem2 filtriRequest) {
            return base.Channel.setPianoTerapeuticoDem(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public System.Threading.Tasks.Task<updatePianoTerapeuticoDemResponse> setPianoTerapeuticoDemAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, setPianoTerapeuticoDem2 filtriRequest) {
            return base.Channel.setPianoTerapeuticoDemAsync(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public setInsertPrestazioneAggiuntivaMedicoBaseResponseReturn setInsertPrestazioneAggiuntivaMedicoBase(datiOperatore datiOperatore, datiApplicativo datiApplicativo, insertPrestazioneAggiuntivaRequest filtriRequest) {
            return base.Channel.setInsertPrestazioneAggiuntivaMedicoBase(datiOperatore, datiApplicativo, filtriRequest);
        }
        
        public System.Threading.Tasks.Task<setInsertPrestazioneAggiuntivaMedicoBaseResponseReturn> setInsertPrestazioneAggiuntivaMedicoBaseAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, insertPrestazioneAggiuntivaRequest filtriRequest) {
            return base.Channel.setInsertPrestazioneAggiuntivaMedicoBaseAsync(datiOperatore, datiApplicativo, filtriRequest);
        }
    }
}
