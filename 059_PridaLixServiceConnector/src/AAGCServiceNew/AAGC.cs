#pragma warning disable 1591

namespace PridaLix.ServiceConnector.AAGCServiceNew {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ConfigurationName="AAGCServiceNew.AAGC")]
    public interface AAGC {
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getEsenzioniAttive", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.esenzioniAttiveResponse getEsenzioniAttive(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codFiscale, string dataRiferimento);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getEsenzioniAttive", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.esenzioniAttiveResponse> getEsenzioniAttiveAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codFiscale, string dataRiferimento);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setInsertBilancioDiSaluteMedicoPLS", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.setInsertBilancioDiSaluteMedicoPLSResponseReturn setInsertBilancioDiSaluteMedicoPLS(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.insertBilancioDiSaluteRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setInsertBilancioDiSaluteMedicoPLS", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.setInsertBilancioDiSaluteMedicoPLSResponseReturn> setInsertBilancioDiSaluteMedicoPLSAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.insertBilancioDiSaluteRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getListaScelteRevoche", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.listaScelteRevocheResponse getListaScelteRevoche(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceMedico, string dataInizioPeriodo, string dataFinePeriodo);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getListaScelteRevoche", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.listaScelteRevocheResponse> getListaScelteRevocheAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceMedico, string dataInizioPeriodo, string dataFinePeriodo);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setElencoAssistibiliPianoECare", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.setElencoAssistibiliPianoECareResponse setElencoAssistibiliPianoECare(PridaLix.ServiceConnector.AAGCServiceNew.setElencoAssistibiliPianoECareRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setElencoAssistibiliPianoECare", ReplyAction="*")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.setElencoAssistibiliPianoECareResponse> setElencoAssistibiliPianoECareAsync(PridaLix.ServiceConnector.AAGCServiceNew.setElencoAssistibiliPianoECareRequest request);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getListaEsenti", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.listaEsentiResponse getListaEsenti(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codRegionale);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getListaEsenti", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.listaEsentiResponse> getListaEsentiAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codRegionale);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getListaAssistitiMedico", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.listaAssistitiMedicoResponse getListaAssistitiMedico(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceMedico, string dataRiferimento);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getListaAssistitiMedico", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.listaAssistitiMedicoResponse> getListaAssistitiMedicoAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceMedico, string dataRiferimento);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getAssistibileInAnagrafe", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.assistibileGetAssistibileInAnagrafe getAssistibileInAnagrafe(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codAssistito, string dataRiferimento);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getAssistibileInAnagrafe", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.assistibileGetAssistibileInAnagrafe> getAssistibileInAnagrafeAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codAssistito, string dataRiferimento);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getElencoPAI", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.getElencoPAIResponseReturn getElencoPAI(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.elencoPAIRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getElencoPAI", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.getElencoPAIResponseReturn> getElencoPAIAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.elencoPAIRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getPianoAssistenzialeDomiciliare", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.getPianoAssistenzialeDomiciliareResponseReturn getPianoAssistenzialeDomiciliare(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.pianoAssistenzialeResidenzialeRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getPianoAssistenzialeDomiciliare", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.getPianoAssistenzialeDomiciliareResponseReturn> getPianoAssistenzialeDomiciliareAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.pianoAssistenzialeResidenzialeRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setAccessoDomiciliare", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.setAccessoDomiciliareResponseReturn setAccessoDomiciliare(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.accessoDomiciliareRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setAccessoDomiciliare", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.setAccessoDomiciliareResponseReturn> setAccessoDomiciliareAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.accessoDomiciliareRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setVaccinazione", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.setVaccinazioneResItem setVaccinazione(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string tipologiaErogatore, string codiceStruttura, string codiceFiscaleAssistito, string condizioneRischio, string categoriaRischio, string codiceAIC, string viaSomministrazione, string numeroLotto, string scadenzaLotto, string modalitaPagamento, string dataSomministrazione, string sitoInoculazione, string oscuramentoFSE, PridaLix.ServiceConnector.AAGCServiceNew.statoGravidanzaItem statoGravidanza, string somministrazioneDomiciliare, string numeroCellulare, string contattoMail);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setVaccinazione", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.setVaccinazioneResItem> setVaccinazioneAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string tipologiaErogatore, string codiceStruttura, string codiceFiscaleAssistito, string condizioneRischio, string categoriaRischio, string codiceAIC, string viaSomministrazione, string numeroLotto, string scadenzaLotto, string modalitaPagamento, string dataSomministrazione, string sitoInoculazione, string oscuramentoFSE, PridaLix.ServiceConnector.AAGCServiceNew.statoGravidanzaItem statoGravidanza, string somministrazioneDomiciliare, string numeroCellulare, string contattoMail);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getElencoAssistibiliPianoECare", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.elencoAssistibiliPianoECare getElencoAssistibiliPianoECare(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceRegionale);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getElencoAssistibiliPianoECare", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.elencoAssistibiliPianoECare> getElencoAssistibiliPianoECareAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceRegionale);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setAnnullaPianoTerapeuticoDem", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.annullaPianoTerapeuticoDemResponse setAnnullaPianoTerapeuticoDem(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.setAnnullaPianoTerapeuticoDem2 filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setAnnullaPianoTerapeuticoDem", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.annullaPianoTerapeuticoDemResponse> setAnnullaPianoTerapeuticoDemAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.setAnnullaPianoTerapeuticoDem2 filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getMovimentiLotto", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.getMovimentiLottoResponseItem getMovimentiLotto(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string dataInizio, string dataFine);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getMovimentiLotto", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.getMovimentiLottoResponseItem> getMovimentiLottoAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string dataInizio, string dataFine);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#deleteMovimentoLotto", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.deleteMovimentoLottoResItem deleteMovimentoLotto(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string idMovimentoLotto, string codiceFiscaleVaccinatore);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#deleteMovimentoLotto", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.deleteMovimentoLottoResItem> deleteMovimentoLottoAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string idMovimentoLotto, string codiceFiscaleVaccinatore);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#updateMovimentoLotto", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.updateMovimentoLottoResItem updateMovimentoLotto(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string idMovimentoLotto, string codiceFiscaleVaccinatore, string dataMovimento, string codiceAIC, string numeroLotto, string scadenzaLotto, string causale, string quantita);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#updateMovimentoLotto", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.updateMovimentoLottoResItem> updateMovimentoLottoAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string idMovimentoLotto, string codiceFiscaleVaccinatore, string dataMovimento, string codiceAIC, string numeroLotto, string scadenzaLotto, string causale, string quantita);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setMovimentoLotto", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.setMovimentoLottoResItem setMovimentoLotto(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string dataMovimento, string codiceAIC, string numeroLotto, string scadenzaLotto, string causale, string quantita);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setMovimentoLotto", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.setMovimentoLottoResItem> setMovimentoLottoAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceFiscaleVaccinatore, string dataMovimento, string codiceAIC, string numeroLotto, string scadenzaLotto, string causale, string quantita);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getAssistibili", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.assistibiliResponse getAssistibili(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codFiscale, string codSanitario, PridaLix.ServiceConnector.AAGCServiceNew.filtroGrp filtro_grp);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getAssistibili", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.assistibiliResponse> getAssistibiliAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codFiscale, string codSanitario, PridaLix.ServiceConnector.AAGCServiceNew.filtroGrp filtro_grp);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getElencoPAIDomiciliare", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.getElencoPAIDomiciliareResponseReturn getElencoPAIDomiciliare(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.getElencoPAIDomiciliareCriteriRicerca criteriRicerca);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getElencoPAIDomiciliare", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.getElencoPAIDomiciliareResponseReturn> getElencoPAIDomiciliareAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.getElencoPAIDomiciliareCriteriRicerca criteriRicerca);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#updateVaccinazione", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.updateVaccinazioneResItem updateVaccinazione(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string idVaccinazione, string codiceFiscaleVaccinatore, string tipologiaErogatore, string codiceStruttura, string codiceFiscaleAssistito, string condizioneRischio, string categoriaRischio, string codiceAIC, string viaSomministrazione, string numeroLotto, string scadenzaLotto, string modalitaPagamento, string dataSomministrazione, string sitoInoculazione, string oscuramentoFSE, PridaLix.ServiceConnector.AAGCServiceNew.statoGravidanzaItem statoGravidanza, string somministrazioneDomiciliare, string numeroCellulare, string contattoMail);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#updateVaccinazione", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.updateVaccinazioneResItem> updateVaccinazioneAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string idVaccinazione, string codiceFiscaleVaccinatore, string tipologiaErogatore, string codiceStruttura, string codiceFiscaleAssistito, string condizioneRischio, string categoriaRischio, string codiceAIC, string viaSomministrazione, string numeroLotto, string scadenzaLotto, string modalitaPagamento, string dataSomministrazione, string sitoInoculazione, string oscuramentoFSE, PridaLix.ServiceConnector.AAGCServiceNew.statoGravidanzaItem statoGravidanza, string somministrazioneDomiciliare, string numeroCellulare, string contattoMail);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#deleteVaccinazione", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.deleteVaccinazioneResItem deleteVaccinazione(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string idVaccinazione, string codiceFiscaleVaccinatore);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#deleteVaccinazione", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.deleteVaccinazioneResItem> deleteVaccinazioneAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string idVaccinazione, string codiceFiscaleVaccinatore);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getVaccinazioni", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.getVaccinazioniResponseItem getVaccinazioni(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceFiscaleInvocante, string tipologiaErogatore, string codiceFiscaleAssistito);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getVaccinazioni", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.getVaccinazioniResponseItem> getVaccinazioniAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, string codiceFiscaleInvocante, string tipologiaErogatore, string codiceFiscaleAssistito);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getElencoPianoTerapeutico", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.getElencoPianoTerapeuticoDemResponse getElencoPianoTerapeutico(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.getElencoPianoTerapeuticoDemRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getElencoPianoTerapeutico", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.getElencoPianoTerapeuticoDemResponse> getElencoPianoTerapeuticoAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.getElencoPianoTerapeuticoDemRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getPianoTerapeuticoDem", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.pianoTerapeuticoDemResponse getPianoTerapeuticoDem(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.getPianoTerapeuticoDem2 filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#getPianoTerapeuticoDem", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.pianoTerapeuticoDemResponse> getPianoTerapeuticoDemAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.getPianoTerapeuticoDem2 filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setPianoTerapeuticoDem", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.updatePianoTerapeuticoDemResponse setPianoTerapeuticoDem(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.setPianoTerapeuticoDem2 filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setPianoTerapeuticoDem", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.updatePianoTerapeuticoDemResponse> setPianoTerapeuticoDemAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.setPianoTerapeuticoDem2 filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setInsertPrestazioneAggiuntivaMedicoBase", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        PridaLix.ServiceConnector.AAGCServiceNew.setInsertPrestazioneAggiuntivaMedicoBaseResponseReturn setInsertPrestazioneAggiuntivaMedicoBase(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.insertPrestazioneAggiuntivaRequest filtriRequest);
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="urn:sist:pddsasl:bindings:1.0:AAGCPortType#setInsertPrestazioneAggiuntivaMedicoBase", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.AAGCServiceNew.setInsertPrestazioneAggiuntivaMedicoBaseResponseReturn> setInsertPrestazioneAggiuntivaMedicoBaseAsync(PridaLix.ServiceConnector.AAGCServiceNew.datiOperatore datiOperatore, PridaLix.ServiceConnector.AAGCServiceNew.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.AAGCServiceNew.insertPrestazioneAggiuntivaRequest filtriRequest);
    }
}

#pragma warning restore 1591
