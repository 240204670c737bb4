namespace PridaLix.ServiceConnector.CVPServiceDemat {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="chkPrescrizione", WrapperNamespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", IsWrapped=true)]
    public class chkPrescrizioneRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=1)]
        public PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=2)]
        public PridaLix.ServiceConnector.CVPServiceDemat.assistitoPrescrizione assistito;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=3)]
        public string tipologia;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=4)]
        public string dataPrescrizione;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=5)]
        public string identificativoRicetta;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=6)]
        public string iup;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=7)]
        public string codMedicoSostituito;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=8)]
        public string codMedicoPrescrittore;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=9)]
        public string codEsenzione;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=10)]
        public string annotazione;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=11)]
        [System.Xml.Serialization.XmlArrayItemAttribute("prestazione")]
        public PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta[] elencoPrestazioni;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=12)]
        public string flagCiclica;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=13)]
        public string codBranca;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=14)]
        public string relazioneRicovero;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=15)]
        public string richiestaRicovero;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=16)]
        public string versione;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=17)]
        public string tipoRic;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=18)]
        public string oscuramDati;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=19)]
        public string ricettaInterna;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=20)]
        public string tipoVisita;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=21)]
        public string dispReg;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=22)]
        public string indicazionePrescr;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=23)]
        public string classePriorita;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=24)]
        public string codDiagnosi;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=25)]
        public string descrizioneDiagnosi;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=26)]
        public string testata1;
        
        public chkPrescrizioneRequest() {
        }
        
        public chkPrescrizioneRequest(
                    PridaLix.ServiceConnector.CVPServiceDemat.datiOperatore datiOperatore, 
                    PridaLix.ServiceConnector.CVPServiceDemat.datiApplicativo datiApplicativo, 
                    PridaLix.ServiceConnector.CVPServiceDemat.assistitoPrescrizione assistito, 
                    string tipologia, 
                    string dataPrescrizione, 
                    string identificativoRicetta, 
                    string iup, 
                    string codMedicoSostituito, 
                    string codMedicoPrescrittore, 
                    string codEsenzione, 
                    string annotazione, 
                    PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta[] elencoPrestazioni, 
                    string flagCiclica, 
                    string codBranca, 
                    string relazioneRicovero, 
                    string richiestaRicovero, 
                    string versione, 
                    string tipoRic, 
                    string oscuramDati, 
                    string ricettaInterna, 
                    string tipoVisita, 
                    string dispReg, 
                    string indicazionePrescr, 
                    string classePriorita, 
                    string codDiagnosi, 
                    string descrizioneDiagnosi, 
                    string testata1) {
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
            this.codDiagnosi = codDiagnosi;
            this.descrizioneDiagnosi = descrizioneDiagnosi;
            this.testata1 = testata1;
        }
    }
}
