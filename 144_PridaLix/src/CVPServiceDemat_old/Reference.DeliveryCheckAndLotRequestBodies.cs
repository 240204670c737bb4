namespace PridaLix.CVPServiceDemat_old {
    using System.Runtime.Serialization;


    /// <summary>
    /// 
    ///                 Il flusso SCATEL-PRIDALIX si riferisce al flusso che si perfeziona
    ///                 all'interno dell'ambito sanitario pugliese.
    ///                 
    ///             </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class chkErogazioneFarmRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string flagInAnagrafe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string identificativoAssistito;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codiceSanitario;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string naturaPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string statoPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string dataPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string IUP;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string identificativoRicetta;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string codMedicoPrescrittore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string codEsenzione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public PridaLix.CVPServiceDemat_old.prestazioniPrescritte elencoPrestazioniPrescritte;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public PridaLix.CVPServiceDemat_old.elencoFarmaciErog elencoFarmaciErog;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string farmacia;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string dataSpedizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string ticket;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string dirittoNotturno;
        
        public chkErogazioneFarmRequestBody() {
        }
        
        public chkErogazioneFarmRequestBody(
                    PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, 
                    PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, 
                    string flagInAnagrafe, 
                    string identificativoAssistito, 
                    string codiceSanitario, 
                    string naturaPrescrizione, 
                    string statoPrescrizione, 
                    string dataPrescrizione, 
                    string IUP, 
                    string identificativoRicetta, 
                    string codMedicoPrescrittore, 
                    string codEsenzione, 
                    PridaLix.CVPServiceDemat_old.prestazioniPrescritte elencoPrestazioniPrescritte, 
                    PridaLix.CVPServiceDemat_old.elencoFarmaciErog elencoFarmaciErog, 
                    string farmacia, 
                    string dataSpedizione, 
                    string ticket, 
                    string dirittoNotturno) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.flagInAnagrafe = flagInAnagrafe;
            this.identificativoAssistito = identificativoAssistito;
            this.codiceSanitario = codiceSanitario;
            this.naturaPrescrizione = naturaPrescrizione;
            this.statoPrescrizione = statoPrescrizione;
            this.dataPrescrizione = dataPrescrizione;
            this.IUP = IUP;
            this.identificativoRicetta = identificativoRicetta;
            this.codMedicoPrescrittore = codMedicoPrescrittore;
            this.codEsenzione = codEsenzione;
            this.elencoPrestazioniPrescritte = elencoPrestazioniPrescritte;
            this.elencoFarmaciErog = elencoFarmaciErog;
            this.farmacia = farmacia;
            this.dataSpedizione = dataSpedizione;
            this.ticket = ticket;
            this.dirittoNotturno = dirittoNotturno;
        }
    }
    
    /// <summary>
    /// 
    ///                 Il flusso SCATEL-PRIDALIX si riferisce al flusso che si perfeziona
    ///                 all'interno dell'ambito sanitario pugliese.
    ///                 
    ///             </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class chkErogazioneRicRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string flagInAnagrafe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codFiscaleAssInAnagrafe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codSanitarioAssFuoriAnagrafe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string nrGiorniDH;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string nrNosologico;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string annoRicovero;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string dataDimissione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string codModalitaDim;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string codRiscontroAutoptico;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string codSpecialitaClinicaRep;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string progressivoRep;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string codIstitutoRicovero;
        
        public chkErogazioneRicRequestBody() {
        }
        
        public chkErogazioneRicRequestBody(
                    PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, 
                    PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, 
                    string flagInAnagrafe, 
                    string codFiscaleAssInAnagrafe, 
                    string codSanitarioAssFuoriAnagrafe, 
                    string nrGiorniDH, 
                    string nrNosologico, 
                    string annoRicovero, 
                    string dataDimissione, 
                    string codModalitaDim, 
                    string codRiscontroAutoptico, 
                    string codSpecialitaClinicaRep, 
                    string progressivoRep, 
                    string codIstitutoRicovero) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.flagInAnagrafe = flagInAnagrafe;
            this.codFiscaleAssInAnagrafe = codFiscaleAssInAnagrafe;
            this.codSanitarioAssFuoriAnagrafe = codSanitarioAssFuoriAnagrafe;
            this.nrGiorniDH = nrGiorniDH;
            this.nrNosologico = nrNosologico;
            this.annoRicovero = annoRicovero;
            this.dataDimissione = dataDimissione;
            this.codModalitaDim = codModalitaDim;
            this.codRiscontroAutoptico = codRiscontroAutoptico;
            this.codSpecialitaClinicaRep = codSpecialitaClinicaRep;
            this.progressivoRep = progressivoRep;
            this.codIstitutoRicovero = codIstitutoRicovero;
        }
    }

    /// <summary>
    /// 
    ///                 Il flusso SCATEL-PRIDALIX si riferisce al flusso che si perfeziona
    ///                 all'interno dell'ambito sanitario pugliese.
    ///                 
    ///             </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class chkErogazioneSpecRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string flagInAnagrafe;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string identificativoAssistito;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codiceSanitario;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string sesso;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string naturaPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string statoPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string dataPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string dataScadenza;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string IUP;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string identificativoRicetta;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string codMedicoPrescrittore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string flagCiclica;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string codBranca;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string codPrioritaPrestazione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string codEsenzione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string codEsenzioneErogazione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public PridaLix.CVPServiceDemat_old.prestazioniPrescritte elencoPrestazioniPrescritte;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public PridaLix.CVPServiceDemat_old.elencoPrestazioniErog elencoPrestazioniErog;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string codErogatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string codFiscErogatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string codStrutturaErogatrice;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string dataErogazione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string ticket;
        
        public chkErogazioneSpecRequestBody() {
        }
        
        public chkErogazioneSpecRequestBody(
                    PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, 
                    PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, 
                    string flagInAnagrafe, 
                    string identificativoAssistito, 
                    string codiceSanitario, 
                    string sesso, 
                    string naturaPrescrizione, 
                    string statoPrescrizione, 
                    string dataPrescrizione, 
                    string dataScadenza, 
                    string IUP, 
                    string identificativoRicetta, 
                    string codMedicoPrescrittore, 
                    string flagCiclica, 
                    string codBranca, 
                    string codPrioritaPrestazione, 
                    string codEsenzione, 
                    string codEsenzioneErogazione, 
                    PridaLix.CVPServiceDemat_old.prestazioniPrescritte elencoPrestazioniPrescritte, 
                    PridaLix.CVPServiceDemat_old.elencoPrestazioniErog elencoPrestazioniErog, 
                    string codErogatore, 
                    string codFiscErogatore, 
                    string codStrutturaErogatrice, 
                    string dataErogazione, 
                    string ticket) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.flagInAnagrafe = flagInAnagrafe;
            this.identificativoAssistito = identificativoAssistito;
            this.codiceSanitario = codiceSanitario;
            this.sesso = sesso;
            this.naturaPrescrizione = naturaPrescrizione;
            this.statoPrescrizione = statoPrescrizione;
            this.dataPrescrizione = dataPrescrizione;
            this.dataScadenza = dataScadenza;
            this.IUP = IUP;
            this.identificativoRicetta = identificativoRicetta;
            this.codMedicoPrescrittore = codMedicoPrescrittore;
            this.flagCiclica = flagCiclica;
            this.codBranca = codBranca;
            this.codPrioritaPrestazione = codPrioritaPrestazione;
            this.codEsenzione = codEsenzione;
            this.codEsenzioneErogazione = codEsenzioneErogazione;
            this.elencoPrestazioniPrescritte = elencoPrestazioniPrescritte;
            this.elencoPrestazioniErog = elencoPrestazioniErog;
            this.codErogatore = codErogatore;
            this.codFiscErogatore = codFiscErogatore;
            this.codStrutturaErogatrice = codStrutturaErogatrice;
            this.dataErogazione = dataErogazione;
            this.ticket = ticket;
        }
    }
    
    /// <summary>
    /// 
    ///                 Il flusso SCATEL-PRIDALIX si riferisce al flusso che si perfeziona
    ///                 all'interno dell'ambito sanitario pugliese.
    ///                 
    ///             </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class getNreRichiestaLottoRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        public getNreRichiestaLottoRequestBody() {
        }
        
        public getNreRichiestaLottoRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
        }
    }
    
    /// <summary>
    /// 
    ///                 Il flusso SCATEL-PRIDALIX si riferisce al flusso che si perfeziona
    ///                 all'interno dell'ambito sanitario pugliese.
    ///                 
    ///             </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class setSospendiErogazioneRilasciaPrescrizioneRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string identificativoPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string cfAssistito;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string tipoOperazione;
        
        public setSospendiErogazioneRilasciaPrescrizioneRequestBody() {
        }
        
        public setSospendiErogazioneRilasciaPrescrizioneRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string identificativoPrescrizione, string cfAssistito, string tipoOperazione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.identificativoPrescrizione = identificativoPrescrizione;
            this.cfAssistito = cfAssistito;
            this.tipoOperazione = tipoOperazione;
        }
    }
}
