namespace PridaLix.ServiceConnector.CVPServiceDemat
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CVPClient : System.ServiceModel.ClientBase<CVP>, CVP
    {
        public CVPClient()
        {
        }

        public CVPClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public CVPClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public CVPClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public CVPClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.sospendiErogazioneRilasciaPrescrizioneResponse setSospendiErogazioneRilasciaPrescrizione(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string identificativoPrescrizione, string cfAssistito, string tipoOperazione)
        {
            return base.Channel.setSospendiErogazioneRilasciaPrescrizione(datiOperatore, datiApplicativo, identificativoPrescrizione, cfAssistito, tipoOperazione);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.sospendiErogazioneRilasciaPrescrizioneResponse> setSospendiErogazioneRilasciaPrescrizioneAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string identificativoPrescrizione, string cfAssistito, string tipoOperazione)
        {
            return base.Channel.setSospendiErogazioneRilasciaPrescrizioneAsync(datiOperatore, datiApplicativo, identificativoPrescrizione, cfAssistito, tipoOperazione);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.reportErogatoMensileResponse getReportErogatoMensile(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string annoMese)
        {
            return base.Channel.getReportErogatoMensile(datiOperatore, datiApplicativo, annoMese);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.reportErogatoMensileResponse> getReportErogatoMensileAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string annoMese)
        {
            return base.Channel.getReportErogatoMensileAsync(datiOperatore, datiApplicativo, annoMese);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsResponse PridaLix.ServiceConnector.CVPServiceDemat.CVP.getScreeningExams(PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsRequest request)
        {
            return base.Channel.getScreeningExams(request);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.esame[] getScreeningExams(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string fromDate, string toDate, string[] examCodeList)
        {
            PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsRequest inValue = new PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsRequest();
            inValue.datiOperatore = datiOperatore;
            inValue.datiApplicativo = datiApplicativo;
            inValue.fromDate = fromDate;
            inValue.toDate = toDate;
            inValue.examCodeList = examCodeList;
            PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsResponse retVal = ((PridaLix.ServiceConnector.CVPServiceDemat.CVP)(this)).getScreeningExams(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsResponse> PridaLix.ServiceConnector.CVPServiceDemat.CVP.getScreeningExamsAsync(PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsRequest request)
        {
            return base.Channel.getScreeningExamsAsync(request);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsResponse> getScreeningExamsAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string fromDate, string toDate, string[] examCodeList)
        {
            PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsRequest inValue = new PridaLix.ServiceConnector.CVPServiceDemat.getScreeningExamsRequest();
            inValue.datiOperatore = datiOperatore;
            inValue.datiApplicativo = datiApplicativo;
            inValue.fromDate = fromDate;
            inValue.toDate = toDate;
            inValue.examCodeList = examCodeList;
            return ((PridaLix.ServiceConnector.CVPServiceDemat.CVP)(this)).getScreeningExamsAsync(inValue);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.registraPrescrizioneResponse setRegistraPrescrizione(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string prescrizione, bool oscurato, string idPCP)
        {
            return base.Channel.setRegistraPrescrizione(datiOperatore, datiApplicativo, prescrizione, oscurato, idPCP);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.registraPrescrizioneResponse> setRegistraPrescrizioneAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string prescrizione, bool oscurato, string idPCP)
        {
            return base.Channel.setRegistraPrescrizioneAsync(datiOperatore, datiApplicativo, prescrizione, oscurato, idPCP);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.registraErogazioneSpecResponse setRegistraErogazioneSpec(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, PridaLix.ServiceConnector.CVPServiceDemat.prescrizioneDiff prescrizioneDiff, bool oscurato)
        {
            return base.Channel.setRegistraErogazioneSpec(datiOperatore, datiApplicativo, erogazione, tipoOperazione, versione, idTiket, prescrizioneDiff, oscurato);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.registraErogazioneSpecResponse> setRegistraErogazioneSpecAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, PridaLix.ServiceConnector.CVPServiceDemat.prescrizioneDiff prescrizioneDiff, bool oscurato)
        {
            return base.Channel.setRegistraErogazioneSpecAsync(datiOperatore, datiApplicativo, erogazione, tipoOperazione, versione, idTiket, prescrizioneDiff, oscurato);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.registraErogazioneFarmResponse setRegistraErogazioneFarm(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, PridaLix.ServiceConnector.CVPServiceDemat.prescrizioneDiff prescrizioneDiff, bool oscurato)
        {
            return base.Channel.setRegistraErogazioneFarm(datiOperatore, datiApplicativo, erogazione, tipoOperazione, versione, idTiket, prescrizioneDiff, oscurato);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.registraErogazioneFarmResponse> setRegistraErogazioneFarmAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, PridaLix.ServiceConnector.CVPServiceDemat.prescrizioneDiff prescrizioneDiff, bool oscurato)
        {
            return base.Channel.setRegistraErogazioneFarmAsync(datiOperatore, datiApplicativo, erogazione, tipoOperazione, versione, idTiket, prescrizioneDiff, oscurato);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.prescrizioneIdentificataResponse getPrescrizioneIdentificata(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione, string tipoOperazione)
        {
            return base.Channel.getPrescrizioneIdentificata(datiOperatore, datiApplicativo, codiceFiscale, codiceSanitario, identificativoRicetta, versione, tipoOperazione);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.prescrizioneIdentificataResponse> getPrescrizioneIdentificataAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione, string tipoOperazione)
        {
            return base.Channel.getPrescrizioneIdentificataAsync(datiOperatore, datiApplicativo, codiceFiscale, codiceSanitario, identificativoRicetta, versione, tipoOperazione);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.prescrizioneFirmataResponse getPrescrizioneFirmata(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione)
        {
            return base.Channel.getPrescrizioneFirmata(datiOperatore, datiApplicativo, codiceFiscale, codiceSanitario, identificativoRicetta, versione);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.prescrizioneFirmataResponse> getPrescrizioneFirmataAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione)
        {
            return base.Channel.getPrescrizioneFirmataAsync(datiOperatore, datiApplicativo, codiceFiscale, codiceSanitario, identificativoRicetta, versione);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneResponse PridaLix.ServiceConnector.CVPServiceDemat.CVP.chkPrescrizione(PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneRequest request)
        {
            return base.Channel.chkPrescrizione(request);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.checkPrescrizioneResponse chkPrescrizione(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.CVPServiceDemat.assistitoPrescrizione assistito, string tipologia, string dataPrescrizione, string identificativoRicetta, string iup, string codMedicoSostituito, string codMedicoPrescrittore, string codEsenzione, string annotazione, PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta[] elencoPrestazioni, string flagCiclica, string codBranca, string relazioneRicovero, string richiestaRicovero, string versione, string tipoRic, string oscuramDati, string ricettaInterna, string tipoVisita, string dispReg, string indicazionePrescr, string classePriorita, string codDiagnosi, string descrizioneDiagnosi, string testata1)
        {
            PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneRequest inValue = new PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneRequest();
            inValue.datiOperatore = datiOperatore;
            inValue.datiApplicativo = datiApplicativo;
            inValue.assistito = assistito;
            inValue.tipologia = tipologia;
            inValue.dataPrescrizione = dataPrescrizione;
            inValue.identificativoRicetta = identificativoRicetta;
            inValue.iup = iup;
            inValue.codMedicoSostituito = codMedicoSostituito;
            inValue.codMedicoPrescrittore = codMedicoPrescrittore;
            inValue.codEsenzione = codEsenzione;
            inValue.annotazione = annotazione;
            inValue.elencoPrestazioni = elencoPrestazioni;
            inValue.flagCiclica = flagCiclica;
            inValue.codBranca = codBranca;
            inValue.relazioneRicovero = relazioneRicovero;
            inValue.richiestaRicovero = richiestaRicovero;
            inValue.versione = versione;
            inValue.tipoRic = tipoRic;
            inValue.oscuramDati = oscuramDati;
            inValue.ricettaInterna = ricettaInterna;
            inValue.tipoVisita = tipoVisita;
            inValue.dispReg = dispReg;
            inValue.indicazionePrescr = indicazionePrescr;
            inValue.classePriorita = classePriorita;
            inValue.codDiagnosi = codDiagnosi;
            inValue.descrizioneDiagnosi = descrizioneDiagnosi;
            inValue.testata1 = testata1;
            PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneResponse retVal = ((PridaLix.ServiceConnector.CVPServiceDemat.CVP)(this)).chkPrescrizione(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneResponse> PridaLix.ServiceConnector.CVPServiceDemat.CVP.chkPrescrizioneAsync(PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneRequest request)
        {
            return base.Channel.chkPrescrizioneAsync(request);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneResponse> chkPrescrizioneAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, PridaLix.ServiceConnector.CVPServiceDemat.assistitoPrescrizione assistito, string tipologia, string dataPrescrizione, string identificativoRicetta, string iup, string codMedicoSostituito, string codMedicoPrescrittore, string codEsenzione, string annotazione, PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta[] elencoPrestazioni, string flagCiclica, string codBranca, string relazioneRicovero, string richiestaRicovero, string versione, string tipoRic, string oscuramDati, string ricettaInterna, string tipoVisita, string dispReg, string indicazionePrescr, string classePriorita, string codDiagnosi, string descrizioneDiagnosi, string testata1)
        {
            PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneRequest inValue = new PridaLix.ServiceConnector.CVPServiceDemat.chkPrescrizioneRequest();
            inValue.datiOperatore = datiOperatore;
            inValue.datiApplicativo = datiApplicativo;
            inValue.assistito = assistito;
            inValue.tipologia = tipologia;
            inValue.dataPrescrizione = dataPrescrizione;
            inValue.identificativoRicetta = identificativoRicetta;
            inValue.iup = iup;
            inValue.codMedicoSostituito = codMedicoSostituito;
            inValue.codMedicoPrescrittore = codMedicoPrescrittore;
            inValue.codEsenzione = codEsenzione;
            inValue.annotazione = annotazione;
            inValue.elencoPrestazioni = elencoPrestazioni;
            inValue.flagCiclica = flagCiclica;
            inValue.codBranca = codBranca;
            inValue.relazioneRicovero = relazioneRicovero;
            inValue.richiestaRicovero = richiestaRicovero;
            inValue.versione = versione;
            inValue.tipoRic = tipoRic;
            inValue.oscuramDati = oscuramDati;
            inValue.ricettaInterna = ricettaInterna;
            inValue.tipoVisita = tipoVisita;
            inValue.dispReg = dispReg;
            inValue.indicazionePrescr = indicazionePrescr;
            inValue.classePriorita = classePriorita;
            inValue.codDiagnosi = codDiagnosi;
            inValue.descrizioneDiagnosi = descrizioneDiagnosi;
            inValue.testata1 = testata1;
            return ((PridaLix.ServiceConnector.CVPServiceDemat.CVP)(this)).chkPrescrizioneAsync(inValue);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.prescrizioniIdentificateResponse getPrescrizioniIdentificate(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string codStruttErog, string codFiscale, string codPrescrittore, string statoPrescr, string tipoPrescr, string dataEmissioneDal, string dataEmissioneAl, string dataErogazioneDal, string dataErogazioneAl, string versione)
        {
            return base.Channel.getPrescrizioniIdentificate(datiOperatore, datiApplicativo, codStruttErog, codFiscale, codPrescrittore, statoPrescr, tipoPrescr, dataEmissioneDal, dataEmissioneAl, dataErogazioneDal, dataErogazioneAl, versione);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.prescrizioniIdentificateResponse> getPrescrizioniIdentificateAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string codStruttErog, string codFiscale, string codPrescrittore, string statoPrescr, string tipoPrescr, string dataEmissioneDal, string dataEmissioneAl, string dataErogazioneDal, string dataErogazioneAl, string versione)
        {
            return base.Channel.getPrescrizioniIdentificateAsync(datiOperatore, datiApplicativo, codStruttErog, codFiscale, codPrescrittore, statoPrescr, tipoPrescr, dataEmissioneDal, dataEmissioneAl, dataErogazioneDal, dataErogazioneAl, versione);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.prescriptionCheckResponseReturn prescriptionCheck(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string user, string password, string idPatient, string examCode, string idDoctor)
        {
            return base.Channel.prescriptionCheck(datiOperatore, datiApplicativo, user, password, idPatient, examCode, idDoctor);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.prescriptionCheckResponseReturn> prescriptionCheckAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string user, string password, string idPatient, string examCode, string idDoctor)
        {
            return base.Channel.prescriptionCheckAsync(datiOperatore, datiApplicativo, user, password, idPatient, examCode, idDoctor);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.screeningStatusResponse getScreeningStatus(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string user, string password, string idPatient, string screeningTypeCode, string idDoctor)
        {
            return base.Channel.getScreeningStatus(datiOperatore, datiApplicativo, user, password, idPatient, screeningTypeCode, idDoctor);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.screeningStatusResponse> getScreeningStatusAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string user, string password, string idPatient, string screeningTypeCode, string idDoctor)
        {
            return base.Channel.getScreeningStatusAsync(datiOperatore, datiApplicativo, user, password, idPatient, screeningTypeCode, idDoctor);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.getScreeningReportResponseReturn getScreeningReport(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string user, string password, string screeningTypeCode, string idDoctor)
        {
            return base.Channel.getScreeningReport(datiOperatore, datiApplicativo, user, password, screeningTypeCode, idDoctor);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.getScreeningReportResponseReturn> getScreeningReportAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string user, string password, string screeningTypeCode, string idDoctor)
        {
            return base.Channel.getScreeningReportAsync(datiOperatore, datiApplicativo, user, password, screeningTypeCode, idDoctor);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.annullaErogazioneFarmResponse setAnnullaErogazioneFarm(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string IUP, string versione, string codAnnullamento)
        {
            return base.Channel.setAnnullaErogazioneFarm(datiOperatore, datiApplicativo, IUP, versione, codAnnullamento);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.annullaErogazioneFarmResponse> setAnnullaErogazioneFarmAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string IUP, string versione, string codAnnullamento)
        {
            return base.Channel.setAnnullaErogazioneFarmAsync(datiOperatore, datiApplicativo, IUP, versione, codAnnullamento);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.annullaErogazioneSpecResponse setAnnullaErogazioneSpec(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string IUP, PridaLix.ServiceConnector.CVPServiceDemat.prestazioneErog[] elencoPrestazioniErog, string versione, string codAnnullamento)
        {
            return base.Channel.setAnnullaErogazioneSpec(datiOperatore, datiApplicativo, IUP, elencoPrestazioniErog, versione, codAnnullamento);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.annullaErogazioneSpecResponse> setAnnullaErogazioneSpecAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string IUP, PridaLix.ServiceConnector.CVPServiceDemat.prestazioneErog[] elencoPrestazioniErog, string versione, string codAnnullamento)
        {
            return base.Channel.setAnnullaErogazioneSpecAsync(datiOperatore, datiApplicativo, IUP, elencoPrestazioniErog, versione, codAnnullamento);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.annullaPrescrizioneResponse setAnnullaPrescrizione(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string identificativoPrescrizione, string versione)
        {
            return base.Channel.setAnnullaPrescrizione(datiOperatore, datiApplicativo, identificativoPrescrizione, versione);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.annullaPrescrizioneResponse> setAnnullaPrescrizioneAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string identificativoPrescrizione, string versione)
        {
            return base.Channel.setAnnullaPrescrizioneAsync(datiOperatore, datiApplicativo, identificativoPrescrizione, versione);
        }

        public PridaLix.ServiceConnector.CVPServiceDemat.cambioStatoPrescrizioneResponse setCambioStatoPrescrizione(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string codStrutturaErogatrice, string codNazionaleAziendaCup, string codStatoPrescrizione, string dataRiferimento, string identificativoPrescrizione, string codiceFiscale, string versione, string garanziaTempiMassimi, string dataAssegnata, string dataPrimaDisponibilita, string canalePrenotazione)
        {
            return base.Channel.setCambioStatoPrescrizione(datiOperatore, datiApplicativo, codStrutturaErogatrice, codNazionaleAziendaCup, codStatoPrescrizione, dataRiferimento, identificativoPrescrizione, codiceFiscale, versione, garanziaTempiMassimi, dataAssegnata, dataPrimaDisponibilita, canalePrenotazione);
        }

        public System.Threading.Tasks.Task<PridaLix.ServiceConnector.CVPServiceDemat.cambioStatoPrescrizioneResponse> setCambioStatoPrescrizioneAsync(PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, string codStrutturaErogatrice, string codNazionaleAziendaCup, string codStatoPrescrizione, string dataRiferimento, string identificativoPrescrizione, string codiceFiscale, string versione, string garanziaTempiMassimi, string dataAssegnata, string dataPrimaDisponibilita, string canalePrenotazione)
        {
            return base.Channel.setCambioStatoPrescrizioneAsync(datiOperatore, datiApplicativo, codStrutturaErogatrice, codNazionaleAziendaCup, codStatoPrescrizione, dataRiferimento, identificativoPrescrizione, codiceFiscale, versione, garanziaTempiMassimi, dataAssegnata, dataPrimaDisponibilita, canalePrenotazione);
        }
    }
}
