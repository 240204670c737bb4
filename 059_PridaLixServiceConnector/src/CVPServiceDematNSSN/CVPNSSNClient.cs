namespace PridaLix.ServiceConnector.CVPServiceDematNSSN {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CVPNSSNClient : System.ServiceModel.ClientBase<CVPNSSN>, CVPNSSN {
        
        public CVPNSSNClient() {
        }
        
        public CVPNSSNClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CVPNSSNClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CVPNSSNClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CVPNSSNClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setRegistraErogazioneFarmNSSNResponse CVPNSSN.setRegistraErogazioneFarmNSSN(setRegistraErogazioneFarmNSSNRequest request) {
            return base.Channel.setRegistraErogazioneFarmNSSN(request);
        }
        
        public registraErogazioneFarmNSSNResponse setRegistraErogazioneFarmNSSN(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, datiDiChiusuraRicettaNSSN datiDiChiusuraRicettaNSSN, bool oscurato) {
            setRegistraErogazioneFarmNSSNRequest inValue = new setRegistraErogazioneFarmNSSNRequest();
            inValue.Body = new setRegistraErogazioneFarmNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.erogazione = erogazione;
            inValue.Body.tipoOperazione = tipoOperazione;
            inValue.Body.datiDiChiusuraRicettaNSSN = datiDiChiusuraRicettaNSSN;
            inValue.Body.oscurato = oscurato;
            return ((CVPNSSN)(this)).setRegistraErogazioneFarmNSSN(inValue).Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setRegistraErogazioneFarmNSSNResponse> CVPNSSN.setRegistraErogazioneFarmNSSNAsync(setRegistraErogazioneFarmNSSNRequest request) {
            return base.Channel.setRegistraErogazioneFarmNSSNAsync(request);
        }
        
        public System.Threading.Tasks.Task<setRegistraErogazioneFarmNSSNResponse> setRegistraErogazioneFarmNSSNAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, datiDiChiusuraRicettaNSSN datiDiChiusuraRicettaNSSN, bool oscurato) {
            setRegistraErogazioneFarmNSSNRequest inValue = new setRegistraErogazioneFarmNSSNRequest();
            inValue.Body = new setRegistraErogazioneFarmNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.erogazione = erogazione;
            inValue.Body.tipoOperazione = tipoOperazione;
            inValue.Body.datiDiChiusuraRicettaNSSN = datiDiChiusuraRicettaNSSN;
            inValue.Body.oscurato = oscurato;
            return ((CVPNSSN)(this)).setRegistraErogazioneFarmNSSNAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        chkPrescrizioneNSSNResponse CVPNSSN.chkPrescrizioneNSSN(chkPrescrizioneNSSNRequest request) {
            return base.Channel.chkPrescrizioneNSSN(request);
        }
        
        public checkPrescrizioneNSSNResponse chkPrescrizioneNSSN(datiOperatore datiOperatore, string numIscrizAlbo, string indirMedico, string telefMedico, string specialClinica, string testata1, string testata2, datiApplicativo datiApplicativo, assistitoPrescrizione assistito, string tipologia, string dataPrescrizione, string codMedicoPrescrittore, prestazioniPrescritteNSSN elencoPrestazioni, string codDiagnosi, string descrizioneDiagnosi) {
            chkPrescrizioneNSSNRequest inValue = new chkPrescrizioneNSSNRequest();
            inValue.Body = new chkPrescrizioneNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.numIscrizAlbo = numIscrizAlbo;
            inValue.Body.indirMedico = indirMedico;
            inValue.Body.telefMedico = telefMedico;
            inValue.Body.specialClinica = specialClinica;
            inValue.Body.testata1 = testata1;
            inValue.Body.testata2 = testata2;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.assistito = assistito;
            inValue.Body.tipologia = tipologia;
            inValue.Body.dataPrescrizione = dataPrescrizione;
            inValue.Body.codMedicoPrescrittore = codMedicoPrescrittore;
            inValue.Body.elencoPrestazioni = elencoPrestazioni;
            inValue.Body.codDiagnosi = codDiagnosi;
            inValue.Body.descrizioneDiagnosi = descrizioneDiagnosi;
            return ((CVPNSSN)(this)).chkPrescrizioneNSSN(inValue).Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<chkPrescrizioneNSSNResponse> CVPNSSN.chkPrescrizioneNSSNAsync(chkPrescrizioneNSSNRequest request) {
            return base.Channel.chkPrescrizioneNSSNAsync(request);
        }
        
        public System.Threading.Tasks.Task<chkPrescrizioneNSSNResponse> chkPrescrizioneNSSNAsync(datiOperatore datiOperatore, string numIscrizAlbo, string indirMedico, string telefMedico, string specialClinica, string testata1, string testata2, datiApplicativo datiApplicativo, assistitoPrescrizione assistito, string tipologia, string dataPrescrizione, string codMedicoPrescrittore, prestazioniPrescritteNSSN elencoPrestazioni, string codDiagnosi, string descrizioneDiagnosi) {
            chkPrescrizioneNSSNRequest inValue = new chkPrescrizioneNSSNRequest();
            inValue.Body = new chkPrescrizioneNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.numIscrizAlbo = numIscrizAlbo;
            inValue.Body.indirMedico = indirMedico;
            inValue.Body.telefMedico = telefMedico;
            inValue.Body.specialClinica = specialClinica;
            inValue.Body.testata1 = testata1;
            inValue.Body.testata2 = testata2;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.assistito = assistito;
            inValue.Body.tipologia = tipologia;
            inValue.Body.dataPrescrizione = dataPrescrizione;
            inValue.Body.codMedicoPrescrittore = codMedicoPrescrittore;
            inValue.Body.elencoPrestazioni = elencoPrestazioni;
            inValue.Body.codDiagnosi = codDiagnosi;
            inValue.Body.descrizioneDiagnosi = descrizioneDiagnosi;
            return ((CVPNSSN)(this)).chkPrescrizioneNSSNAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setAnnullaErogazioneFarmNSSNResponse CVPNSSN.setAnnullaErogazioneFarmNSSN(setAnnullaErogazioneFarmNSSNRequest request) {
            return base.Channel.setAnnullaErogazioneFarmNSSN(request);
        }
        
        public annullaErogazioneFarmNSSNResponse setAnnullaErogazioneFarmNSSN(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codPaziente, string nrbe, string pinNrbe, string codAnnullamento, string identificativoProdPrest) {
            setAnnullaErogazioneFarmNSSNRequest inValue = new setAnnullaErogazioneFarmNSSNRequest();
            inValue.Body = new setAnnullaErogazioneFarmNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codPaziente = codPaziente;
            inValue.Body.nrbe = nrbe;
            inValue.Body.pinNrbe = pinNrbe;
            inValue.Body.codAnnullamento = codAnnullamento;
            inValue.Body.identificativoProdPrest = identificativoProdPrest;
            return ((CVPNSSN)(this)).setAnnullaErogazioneFarmNSSN(inValue).Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setAnnullaErogazioneFarmNSSNResponse> CVPNSSN.setAnnullaErogazioneFarmNSSNAsync(setAnnullaErogazioneFarmNSSNRequest request) {
            return base.Channel.setAnnullaErogazioneFarmNSSNAsync(request);
        }
        
        public System.Threading.Tasks.Task<setAnnullaErogazioneFarmNSSNResponse> setAnnullaErogazioneFarmNSSNAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codPaziente, string nrbe, string pinNrbe, string codAnnullamento, string identificativoProdPrest) {
            setAnnullaErogazioneFarmNSSNRequest inValue = new setAnnullaErogazioneFarmNSSNRequest();
            inValue.Body = new setAnnullaErogazioneFarmNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codPaziente = codPaziente;
            inValue.Body.nrbe = nrbe;
            inValue.Body.pinNrbe = pinNrbe;
            inValue.Body.codAnnullamento = codAnnullamento;
            inValue.Body.identificativoProdPrest = identificativoProdPrest;
            return ((CVPNSSN)(this)).setAnnullaErogazioneFarmNSSNAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setAnnullaPrescrizioneNSSNResponse CVPNSSN.setAnnullaPrescrizioneNSSN(setAnnullaPrescrizioneNSSNRequest request) {
            return base.Channel.setAnnullaPrescrizioneNSSN(request);
        }
        
        public annullaPrescrizioneNSSNResponse setAnnullaPrescrizioneNSSN(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codPaziente, string nrbe, string pinNrbe) {
            setAnnullaPrescrizioneNSSNRequest inValue = new setAnnullaPrescrizioneNSSNRequest();
            inValue.Body = new setAnnullaPrescrizioneNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codPaziente = codPaziente;
            inValue.Body.nrbe = nrbe;
            inValue.Body.pinNrbe = pinNrbe;
            return ((CVPNSSN)(this)).setAnnullaPrescrizioneNSSN(inValue).Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setAnnullaPrescrizioneNSSNResponse> CVPNSSN.setAnnullaPrescrizioneNSSNAsync(setAnnullaPrescrizioneNSSNRequest request) {
            return base.Channel.setAnnullaPrescrizioneNSSNAsync(request);
        }
        
        public System.Threading.Tasks.Task<setAnnullaPrescrizioneNSSNResponse> setAnnullaPrescrizioneNSSNAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codPaziente, string nrbe, string pinNrbe) {
            setAnnullaPrescrizioneNSSNRequest inValue = new setAnnullaPrescrizioneNSSNRequest();
            inValue.Body = new setAnnullaPrescrizioneNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codPaziente = codPaziente;
            inValue.Body.nrbe = nrbe;
            inValue.Body.pinNrbe = pinNrbe;
            return ((CVPNSSN)(this)).setAnnullaPrescrizioneNSSNAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setRegistraPrescrizioneNSSNResponse CVPNSSN.setRegistraPrescrizioneNSSN(setRegistraPrescrizioneNSSNRequest request) {
            return base.Channel.setRegistraPrescrizioneNSSN(request);
        }
        
        public registraPrescrizioneNSSNResponse setRegistraPrescrizioneNSSN(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string prescrizione, bool oscurato) {
            setRegistraPrescrizioneNSSNRequest inValue = new setRegistraPrescrizioneNSSNRequest();
            inValue.Body = new setRegistraPrescrizioneNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.prescrizione = prescrizione;
            inValue.Body.oscurato = oscurato;
            return ((CVPNSSN)(this)).setRegistraPrescrizioneNSSN(inValue).Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setRegistraPrescrizioneNSSNResponse> CVPNSSN.setRegistraPrescrizioneNSSNAsync(setRegistraPrescrizioneNSSNRequest request) {
            return base.Channel.setRegistraPrescrizioneNSSNAsync(request);
        }
        
        public System.Threading.Tasks.Task<setRegistraPrescrizioneNSSNResponse> setRegistraPrescrizioneNSSNAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string prescrizione, bool oscurato) {
            setRegistraPrescrizioneNSSNRequest inValue = new setRegistraPrescrizioneNSSNRequest();
            inValue.Body = new setRegistraPrescrizioneNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.prescrizione = prescrizione;
            inValue.Body.oscurato = oscurato;
            return ((CVPNSSN)(this)).setRegistraPrescrizioneNSSNAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPrescrizioneIdentificataNSSNResponse CVPNSSN.getPrescrizioneIdentificataNSSN(getPrescrizioneIdentificataNSSNRequest request) {
            return base.Channel.getPrescrizioneIdentificataNSSN(request);
        }
        
        public prescrizioneIdentificataNSSNResponse getPrescrizioneIdentificataNSSN(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codPaziente, string nrbe, string pinNrbe, string tipoOperazione) {
            getPrescrizioneIdentificataNSSNRequest inValue = new getPrescrizioneIdentificataNSSNRequest();
            inValue.Body = new getPrescrizioneIdentificataNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codPaziente = codPaziente;
            inValue.Body.nrbe = nrbe;
            inValue.Body.pinNrbe = pinNrbe;
            inValue.Body.tipoOperazione = tipoOperazione;
            return ((CVPNSSN)(this)).getPrescrizioneIdentificataNSSN(inValue).Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getPrescrizioneIdentificataNSSNResponse> CVPNSSN.getPrescrizioneIdentificataNSSNAsync(getPrescrizioneIdentificataNSSNRequest request) {
            return base.Channel.getPrescrizioneIdentificataNSSNAsync(request);
        }
        
        public System.Threading.Tasks.Task<getPrescrizioneIdentificataNSSNResponse> getPrescrizioneIdentificataNSSNAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codPaziente, string nrbe, string pinNrbe, string tipoOperazione) {
            getPrescrizioneIdentificataNSSNRequest inValue = new getPrescrizioneIdentificataNSSNRequest();
            inValue.Body = new getPrescrizioneIdentificataNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.codPaziente = codPaziente;
            inValue.Body.nrbe = nrbe;
            inValue.Body.pinNrbe = pinNrbe;
            inValue.Body.tipoOperazione = tipoOperazione;
            return ((CVPNSSN)(this)).getPrescrizioneIdentificataNSSNAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setSospendiErogazioneNSSNResponse CVPNSSN.setSospendiErogazioneNSSN(setSospendiErogazioneNSSNRequest request) {
            return base.Channel.setSospendiErogazioneNSSN(request);
        }
        
        public sospendiErogazioneNSSNResponse setSospendiErogazioneNSSN(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string nrbe, string pinNrbe, string codPaziente, string tipoOperazione) {
            setSospendiErogazioneNSSNRequest inValue = new setSospendiErogazioneNSSNRequest();
            inValue.Body = new setSospendiErogazioneNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.nrbe = nrbe;
            inValue.Body.pinNrbe = pinNrbe;
            inValue.Body.codPaziente = codPaziente;
            inValue.Body.tipoOperazione = tipoOperazione;
            return ((CVPNSSN)(this)).setSospendiErogazioneNSSN(inValue).Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setSospendiErogazioneNSSNResponse> CVPNSSN.setSospendiErogazioneNSSNAsync(setSospendiErogazioneNSSNRequest request) {
            return base.Channel.setSospendiErogazioneNSSNAsync(request);
        }
        
        public System.Threading.Tasks.Task<setSospendiErogazioneNSSNResponse> setSospendiErogazioneNSSNAsync(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string nrbe, string pinNrbe, string codPaziente, string tipoOperazione) {
            setSospendiErogazioneNSSNRequest inValue = new setSospendiErogazioneNSSNRequest();
            inValue.Body = new setSospendiErogazioneNSSNRequestBody();
            inValue.Body.datiOperatore = datiOperatore;
            inValue.Body.datiApplicativo = datiApplicativo;
            inValue.Body.nrbe = nrbe;
            inValue.Body.pinNrbe = pinNrbe;
            inValue.Body.codPaziente = codPaziente;
            inValue.Body.tipoOperazione = tipoOperazione;
            return ((CVPNSSN)(this)).setSospendiErogazioneNSSNAsync(inValue);
        }
    }
}
