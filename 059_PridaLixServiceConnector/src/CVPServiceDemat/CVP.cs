namespace PridaLix.ServiceConnector.CVPServiceDemat
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ConfigurationName = "CVPServiceDemat.CVP")]
    public interface CVP
    {
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setSospendiErogazioneRilasciaPrescrizione", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        sospendiErogazioneRilasciaPrescrizioneResponse setSospendiErogazioneRilasciaPrescrizione(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string identificativoPrescrizione, string cfAssistito, string tipoOperazione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setSospendiErogazioneRilasciaPrescrizione", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<sospendiErogazioneRilasciaPrescrizioneResponse> setSospendiErogazioneRilasciaPrescrizioneAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string identificativoPrescrizione, string cfAssistito, string tipoOperazione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getReportErogatoMensile", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        reportErogatoMensileResponse getReportErogatoMensile(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string annoMese);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getReportErogatoMensile", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<reportErogatoMensileResponse> getReportErogatoMensileAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string annoMese);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getScreeningExams", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        getScreeningExamsResponse getScreeningExams(getScreeningExamsRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getScreeningExams", ReplyAction = "*")]
        System.Threading.Tasks.Task<getScreeningExamsResponse> getScreeningExamsAsync(getScreeningExamsRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraPrescrizione", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        registraPrescrizioneResponse setRegistraPrescrizione(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string prescrizione, bool oscurato, string idPCP);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraPrescrizione", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<registraPrescrizioneResponse> setRegistraPrescrizioneAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string prescrizione, bool oscurato, string idPCP);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraErogazioneSpec", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        registraErogazioneSpecResponse setRegistraErogazioneSpec(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, prescrizioneDiff prescrizioneDiff, bool oscurato);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraErogazioneSpec", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<registraErogazioneSpecResponse> setRegistraErogazioneSpecAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, prescrizioneDiff prescrizioneDiff, bool oscurato);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraErogazioneFarm", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        registraErogazioneFarmResponse setRegistraErogazioneFarm(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, prescrizioneDiff prescrizioneDiff, bool oscurato);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setRegistraErogazioneFarm", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<registraErogazioneFarmResponse> setRegistraErogazioneFarmAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, prescrizioneDiff prescrizioneDiff, bool oscurato);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneIdentificata", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        prescrizioneIdentificataResponse getPrescrizioneIdentificata(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione, string tipoOperazione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneIdentificata", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<prescrizioneIdentificataResponse> getPrescrizioneIdentificataAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione, string tipoOperazione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneFirmata", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        prescrizioneFirmataResponse getPrescrizioneFirmata(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioneFirmata", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<prescrizioneFirmataResponse> getPrescrizioneFirmataAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#chkPrescrizione", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        chkPrescrizioneResponse chkPrescrizione(chkPrescrizioneRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#chkPrescrizione", ReplyAction = "*")]
        System.Threading.Tasks.Task<chkPrescrizioneResponse> chkPrescrizioneAsync(chkPrescrizioneRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioniIdentificate", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        prescrizioniIdentificateResponse getPrescrizioniIdentificate(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codStruttErog, string codFiscale, string codPrescrittore, string statoPrescr, string tipoPrescr, string dataEmissioneDal, string dataEmissioneAl, string dataErogazioneDal, string dataErogazioneAl, string versione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getPrescrizioniIdentificate", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<prescrizioniIdentificateResponse> getPrescrizioniIdentificateAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codStruttErog, string codFiscale, string codPrescrittore, string statoPrescr, string tipoPrescr, string dataEmissioneDal, string dataEmissioneAl, string dataErogazioneDal, string dataErogazioneAl, string versione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#prescriptionCheck", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        prescriptionCheckResponseReturn prescriptionCheck(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string user, string password, string idPatient, string examCode, string idDoctor);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#prescriptionCheck", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<prescriptionCheckResponseReturn> prescriptionCheckAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string user, string password, string idPatient, string examCode, string idDoctor);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getScreeningStatus", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        screeningStatusResponse getScreeningStatus(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string user, string password, string idPatient, string screeningTypeCode, string idDoctor);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getScreeningStatus", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<screeningStatusResponse> getScreeningStatusAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string user, string password, string idPatient, string screeningTypeCode, string idDoctor);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getScreeningReport", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        getScreeningReportResponseReturn getScreeningReport(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string user, string password, string screeningTypeCode, string idDoctor);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#getScreeningReport", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<getScreeningReportResponseReturn> getScreeningReportAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string user, string password, string screeningTypeCode, string idDoctor);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaErogazioneFarm", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        annullaErogazioneFarmResponse setAnnullaErogazioneFarm(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string IUP, string versione, string codAnnullamento);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaErogazioneFarm", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<annullaErogazioneFarmResponse> setAnnullaErogazioneFarmAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string IUP, string versione, string codAnnullamento);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaErogazioneSpec", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        annullaErogazioneSpecResponse setAnnullaErogazioneSpec(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string IUP, prestazioneErog[] elencoPrestazioniErog, string versione, string codAnnullamento);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaErogazioneSpec", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<annullaErogazioneSpecResponse> setAnnullaErogazioneSpecAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string IUP, prestazioneErog[] elencoPrestazioniErog, string versione, string codAnnullamento);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaPrescrizione", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        annullaPrescrizioneResponse setAnnullaPrescrizione(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string identificativoPrescrizione, string versione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setAnnullaPrescrizione", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<annullaPrescrizioneResponse> setAnnullaPrescrizioneAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string identificativoPrescrizione, string versione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setCambioStatoPrescrizione", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        cambioStatoPrescrizioneResponse setCambioStatoPrescrizione(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codStrutturaErogatrice, string codNazionaleAziendaCup, string codStatoPrescrizione, string dataRiferimento, string identificativoPrescrizione, string codiceFiscale, string versione, string garanziaTempiMassimi, string dataAssegnata, string dataPrimaDisponibilita, string canalePrenotazione);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "urn:sist:pddsasl:bindings:1.0:CVPPortType#setCambioStatoPrescrizione", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Threading.Tasks.Task<cambioStatoPrescrizioneResponse> setCambioStatoPrescrizioneAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codStrutturaErogatrice, string codNazionaleAziendaCup, string codStatoPrescrizione, string dataRiferimento, string identificativoPrescrizione, string codiceFiscale, string versione, string garanziaTempiMassimi, string dataAssegnata, string dataPrimaDisponibilita, string canalePrenotazione);
    }
}
