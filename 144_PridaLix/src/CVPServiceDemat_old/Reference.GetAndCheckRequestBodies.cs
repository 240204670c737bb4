namespace PridaLix.CVPServiceDemat_old {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getPrescrizioneIdentificataRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codiceFiscale;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codiceSanitario;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string identificativoRicetta;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string versione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string tipoOperazione;
        
        public getPrescrizioneIdentificataRequestBody() {
        }
        
        public getPrescrizioneIdentificataRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione, string tipoOperazione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codiceFiscale = codiceFiscale;
            this.codiceSanitario = codiceSanitario;
            this.identificativoRicetta = identificativoRicetta;
            this.versione = versione;
            this.tipoOperazione = tipoOperazione;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getPrescrizioneFirmataRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codiceFiscale;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codiceSanitario;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string identificativoRicetta;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string versione;
        
        public getPrescrizioneFirmataRequestBody() {
        }
        
        public getPrescrizioneFirmataRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codiceFiscale = codiceFiscale;
            this.codiceSanitario = codiceSanitario;
            this.identificativoRicetta = identificativoRicetta;
            this.versione = versione;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getPrescrizioneDaErogareSpecRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string identificativoRicetta;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string versione;
        
        public getPrescrizioneDaErogareSpecRequestBody() {
        }
        
        public getPrescrizioneDaErogareSpecRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string identificativoRicetta, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.identificativoRicetta = identificativoRicetta;
            this.versione = versione;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getPrescrizioneDaErogareFarmRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string identificativoRicetta;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string versione;
        
        public getPrescrizioneDaErogareFarmRequestBody() {
        }
        
        public getPrescrizioneDaErogareFarmRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string identificativoRicetta, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.identificativoRicetta = identificativoRicetta;
            this.versione = versione;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class chkPrescrizioneRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public PridaLix.CVPServiceDemat_old.assistitoPrescrizione assistito;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string tipologia;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string dataPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string identificativoRicetta;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string iup;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string codMedicoSostituito;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string codMedicoPrescrittore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string codEsenzione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string annotazione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public PridaLix.CVPServiceDemat_old.prestazioniPrescritte elencoPrestazioni;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string flagCiclica;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string codBranca;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string relazioneRicovero;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string richiestaRicovero;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string versione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string tipoRic;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string oscuramDati;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string ricettaInterna;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string tipoVisita;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string dispReg;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string indicazionePrescr;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 23)]
        public string classePriorita;

        public chkPrescrizioneRequestBody() {
        }
        
        public chkPrescrizioneRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, PridaLix.CVPServiceDemat_old.assistitoPrescrizione assistito, string tipologia, string dataPrescrizione, string identificativoRicetta, string iup, string codMedicoSostituito, string codMedicoPrescrittore, string codEsenzione, string annotazione, PridaLix.CVPServiceDemat_old.prestazioniPrescritte elencoPrestazioni, string flagCiclica, string codBranca, string relazioneRicovero, string richiestaRicovero, string versione, string tipoRic, string oscuramDati, string ricettaInterna, string tipoVisita, string dispReg, string indicazionePrescr, string classePriorita) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.assistito = assistito;
            this.tipologia = tipologia;
            this.dataPrescrizione = dataPrescrizione;
            this.identificativoRicetta = identificativoRicetta;
            this.iup = iup;
            this.codMedicoSostituito = codMedicoSostituito;
            this.codMedicoPrescrittore = codMedicoPrescrittore;
            this.codEsenzione = codEsenzione;
            this.annotazione = annotazione;
            this.elencoPrestazioni = elencoPrestazioni;
            this.flagCiclica = flagCiclica;
            this.codBranca = codBranca;
            this.relazioneRicovero = relazioneRicovero;
            this.richiestaRicovero = richiestaRicovero;
            this.versione = versione;
            this.tipoRic = tipoRic;
            this.oscuramDati = oscuramDati;
            this.ricettaInterna = ricettaInterna;
            this.tipoVisita = tipoVisita;
            this.dispReg = dispReg;
            this.indicazionePrescr = indicazionePrescr;
            this.classePriorita = classePriorita;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class chkAccettazioneRicRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string nrNosologico;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string annoRicovero;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public PridaLix.CVPServiceDemat_old.istitutoRicoveroAmmissione istitutoRicoveroAmmissione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string origineRicovero;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string dataAccettazioneRic;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string regimeRicovero;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string codTipoRicoveroOrdinario;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string codMotivoRicovero;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string codTraumatismoIntossicazione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string pesoNascita;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public PridaLix.CVPServiceDemat_old.prescrizioneAccettazioneRicovero prescrizioneRicovero;
        
        public chkAccettazioneRicRequestBody() {
        }
        
        public chkAccettazioneRicRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string nrNosologico, string annoRicovero, PridaLix.CVPServiceDemat_old.istitutoRicoveroAmmissione istitutoRicoveroAmmissione, string origineRicovero, string dataAccettazioneRic, string regimeRicovero, string codTipoRicoveroOrdinario, string codMotivoRicovero, string codTraumatismoIntossicazione, string pesoNascita, PridaLix.CVPServiceDemat_old.prescrizioneAccettazioneRicovero prescrizioneRicovero) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.nrNosologico = nrNosologico;
            this.annoRicovero = annoRicovero;
            this.istitutoRicoveroAmmissione = istitutoRicoveroAmmissione;
            this.origineRicovero = origineRicovero;
            this.dataAccettazioneRic = dataAccettazioneRic;
            this.regimeRicovero = regimeRicovero;
            this.codTipoRicoveroOrdinario = codTipoRicoveroOrdinario;
            this.codMotivoRicovero = codMotivoRicovero;
            this.codTraumatismoIntossicazione = codTraumatismoIntossicazione;
            this.pesoNascita = pesoNascita;
            this.prescrizioneRicovero = prescrizioneRicovero;
        }
    }
}
