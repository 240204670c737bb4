using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Elvetia.NORVATEC.Gate.demVisualizzaPrescrittoNSSNWebReference {

    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://visualizzaprescrittoricettabiancarichiesta.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class VisualizzaPrescrittoRicettaBiancaRichiesta {
        
        private string pinCodeField;
        
        private string codicePazienteField;
        
        private string nrbeField;
        
        private string pinNrbeField;
        
        private string cfMedicoField;
        
        private opzioniType[] opzioniRequestField;
        
        private string prodottoCmeField;
        
        public string pinCode {
            get {
                return this.pinCodeField;
            }
            set {
                this.pinCodeField = value;
            }
        }
        
        public string codicePaziente {
            get {
                return this.codicePazienteField;
            }
            set {
                this.codicePazienteField = value;
            }
        }
        
        public string nrbe {
            get {
                return this.nrbeField;
            }
            set {
                this.nrbeField = value;
            }
        }
        
        public string pinNrbe {
            get {
                return this.pinNrbeField;
            }
            set {
                this.pinNrbeField = value;
            }
        }
        
        public string cfMedico {
            get {
                return this.cfMedicoField;
            }
            set {
                this.cfMedicoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("opzioniRequest")]
        public opzioniType[] opzioniRequest {
            get {
                return this.opzioniRequestField;
            }
            set {
                this.opzioniRequestField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://tipodativisualizzaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
        public string prodottoCme {
            get {
                return this.prodottoCmeField;
            }
            set {
                this.prodottoCmeField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://tipodativisualizzaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class opzioniType {
        
        private string chiaveField;
        
        private string valoreField;
        
        private string tipoField;
        
        public string chiave {
            get {
                return this.chiaveField;
            }
            set {
                this.chiaveField = value;
            }
        }
        
        public string valore {
            get {
                return this.valoreField;
            }
            set {
                this.valoreField = value;
            }
        }
        
        public string tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://tipodativisualizzaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class comunicazioneType {
        
        private string codiceField;
        
        private string messaggioField;
        
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                this.codiceField = value;
            }
        }
        
        public string messaggio {
            get {
                return this.messaggioField;
            }
            set {
                this.messaggioField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://tipodativisualizzaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class erroreRicettaType {
        
        private string codEsitoField;
        
        private string esitoField;
        
        private string identificativoProdPrestField;
        
        private string tipoErroreField;
        
        public string codEsito {
            get {
                return this.codEsitoField;
            }
            set {
                this.codEsitoField = value;
            }
        }
        
        public string esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
            }
        }
        
        public string identificativoProdPrest {
            get {
                return this.identificativoProdPrestField;
            }
            set {
                this.identificativoProdPrestField = value;
            }
        }
        
        public string tipoErrore {
            get {
                return this.tipoErroreField;
            }
            set {
                this.tipoErroreField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://tipodativisualizzaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class dettaglioPrescrizioneRicettaBiancaType {
        
        private string codProdPrestField;
        
        private string descrProdPrestField;
        
        private string codGruppoEquivalField;
        
        private string descrGruppoEquivalField;
        
        private nonSostType nonSostField;
        
        private bool nonSostFieldSpecified;
        
        private codMotivazNonSostType codMotivazNonSostField;
        
        private bool codMotivazNonSostFieldSpecified;
        
        private tdlType tdlField;
        
        private string descrTestoLiberoNoteField;
        
        private string quantitaField;
        
        private string posologiaField;
        
        private string durataTrattamentoField;
        
        private string modalitaImpiegoField;
        
        private string preparazFarmaceuticaField;
        
        private string numRipetibilitaField;
        
        private string validitaFarmField;
        
        private string prescrizione1Field;
        
        private string prescrizione2Field;
        
        private string statoField;
        
        public string codProdPrest {
            get {
                return this.codProdPrestField;
            }
            set {
                this.codProdPrestField = value;
            }
        }
        
        public string descrProdPrest {
            get {
                return this.descrProdPrestField;
            }
            set {
                this.descrProdPrestField = value;
            }
        }
        
        public string codGruppoEquival {
            get {
                return this.codGruppoEquivalField;
            }
            set {
                this.codGruppoEquivalField = value;
            }
        }
        
        public string descrGruppoEquival {
            get {
                return this.descrGruppoEquivalField;
            }
            set {
                this.descrGruppoEquivalField = value;
            }
        }
        
        public nonSostType nonSost {
            get {
                return this.nonSostField;
            }
            set {
                this.nonSostField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nonSostSpecified {
            get {
                return this.nonSostFieldSpecified;
            }
            set {
                this.nonSostFieldSpecified = value;
            }
        }
        
        public codMotivazNonSostType codMotivazNonSost {
            get {
                return this.codMotivazNonSostField;
            }
            set {
                this.codMotivazNonSostField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codMotivazNonSostSpecified {
            get {
                return this.codMotivazNonSostFieldSpecified;
            }
            set {
                this.codMotivazNonSostFieldSpecified = value;
            }
        }
        
        public tdlType tdl {
            get {
                return this.tdlField;
            }
            set {
                this.tdlField = value;
            }
        }
        
        public string descrTestoLiberoNote {
            get {
                return this.descrTestoLiberoNoteField;
            }
            set {
                this.descrTestoLiberoNoteField = value;
            }
        }
        
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
            }
        }
        
        public string posologia {
            get {
                return this.posologiaField;
            }
            set {
                this.posologiaField = value;
            }
        }
        
        public string durataTrattamento {
            get {
                return this.durataTrattamentoField;
            }
            set {
                this.durataTrattamentoField = value;
            }
        }
        
        public string modalitaImpiego {
            get {
                return this.modalitaImpiegoField;
            }
            set {
                this.modalitaImpiegoField = value;
            }
        }
        
        public string preparazFarmaceutica {
            get {
                return this.preparazFarmaceuticaField;
            }
            set {
                this.preparazFarmaceuticaField = value;
            }
        }
        
        public string numRipetibilita {
            get {
                return this.numRipetibilitaField;
            }
            set {
                this.numRipetibilitaField = value;
            }
        }
        
        public string validitaFarm {
            get {
                return this.validitaFarmField;
            }
            set {
                this.validitaFarmField = value;
            }
        }
        
        public string prescrizione1 {
            get {
                return this.prescrizione1Field;
            }
            set {
                this.prescrizione1Field = value;
            }
        }
        
        public string prescrizione2 {
            get {
                return this.prescrizione2Field;
            }
            set {
                this.prescrizione2Field = value;
            }
        }
        
        public string stato {
            get {
                return this.statoField;
            }
            set {
                this.statoField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://visualizzaprescrittoricettabiancaricevuta.xsd.ricettabianca.sanita.norlebex.it-" +
        "1.0")]
    public class VisualizzaPrescrittoRicettaBiancaRicevuta {
        
        private string protocolloTransazioneField;
        
        private string dataRicezioneField;
        
        private string cfMedicoField;
        
        private string nomeMedicoField;
        
        private string cognomeMedicoField;
        
        private string codRegioneField;
        
        private string codASLAoField;
        
        private string codStrutturaField;
        
        private string codSpecializzazioneField;
        
        private string specialClinicaField;
        
        private string numIscrizAlboField;
        
        private string indirMedicoField;
        
        private string telefMedicoField;
        
        private string testata1Field;
        
        private string testata2Field;
        
        private string codicePazienteField;
        
        private string cognNomeField;
        
        private string indirizzoField;
        
        private string tipoPrescrizioneField;
        
        private string codDiagnosiField;
        
        private string descrDiagnosiField;
        
        private string dataCompilazioneField;
        
        private dettaglioPrescrizioneRicettaBiancaType[] dettaglioPrescrizioneRicettaBiancaField;
        
        private string nrbeField;
        
        private string pinNrbeField;

        private string statoProcessoField;

        private string codCatRicettaField;
        
        private string dataInserimentoField;

        private string codEsitoVisualizzazioneField;
        
        private opzioniType[] opzioniResponseField;
        
        private erroreRicettaType[] erroreRicettaField;
        
        private comunicazioneType[] comunicazioneField;
        
        private string flagPromemoriaField;
        
        private byte[] pdfPromemoriaField;

        
        public string protocolloTransazione {
            get {
                return this.protocolloTransazioneField;
            }
            set {
                this.protocolloTransazioneField = value;
            }
        }
        
        public string dataRicezione {
            get {
                return this.dataRicezioneField;
            }
            set {
                this.dataRicezioneField = value;
            }
        }
        
        public string cfMedico {
            get {
                return this.cfMedicoField;
            }
            set {
                this.cfMedicoField = value;
            }
        }
        
        public string nomeMedico {
            get {
                return this.nomeMedicoField;
            }
            set {
                this.nomeMedicoField = value;
            }
        }
        
        public string cognomeMedico {
            get {
                return this.cognomeMedicoField;
            }
            set {
                this.cognomeMedicoField = value;
            }
        }
        
        public string codRegione {
            get {
                return this.codRegioneField;
            }
            set {
                this.codRegioneField = value;
            }
        }
        
        public string codASLAo {
            get {
                return this.codASLAoField;
            }
            set {
                this.codASLAoField = value;
            }
        }
        
        public string codStruttura {
            get {
                return this.codStrutturaField;
            }
            set {
                this.codStrutturaField = value;
            }
        }
        
        public string codSpecializzazione {
            get {
                return this.codSpecializzazioneField;
            }
            set {
                this.codSpecializzazioneField = value;
            }
        }
        
        public string specialClinica {
            get {
                return this.specialClinicaField;
            }
            set {
                this.specialClinicaField = value;
            }
        }
        
        public string numIscrizAlbo {
            get {
                return this.numIscrizAlboField;
            }
            set {
                this.numIscrizAlboField = value;
            }
        }
        
        public string indirMedico {
            get {
                return this.indirMedicoField;
            }
            set {
                this.indirMedicoField = value;
            }
        }
        
        public string telefMedico {
            get {
                return this.telefMedicoField;
            }
            set {
                this.telefMedicoField = value;
            }
        }
        
        public string testata1 {
            get {
                return this.testata1Field;
            }
            set {
                this.testata1Field = value;
            }
        }
        
        public string testata2 {
            get {
                return this.testata2Field;
            }
            set {
                this.testata2Field = value;
            }
        }
        
        public string codicePaziente {
            get {
                return this.codicePazienteField;
            }
            set {
                this.codicePazienteField = value;
            }
        }
        
        public string cognNome {
            get {
                return this.cognNomeField;
            }
            set {
                this.cognNomeField = value;
            }
        }
        
        public string indirizzo {
            get {
                return this.indirizzoField;
            }
            set {
                this.indirizzoField = value;
            }
        }
        
        public string tipoPrescrizione {
            get {
                return this.tipoPrescrizioneField;
            }
            set {
                this.tipoPrescrizioneField = value;
            }
        }
        
        public string codDiagnosi {
            get {
                return this.codDiagnosiField;
            }
            set {
                this.codDiagnosiField = value;
            }
        }
        
        public string descrDiagnosi {
            get {
                return this.descrDiagnosiField;
            }
            set {
                this.descrDiagnosiField = value;
            }
        }
        
        public string dataCompilazione {
            get {
                return this.dataCompilazioneField;
            }
            set {
                this.dataCompilazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dettaglioPrescrizioneRicettaBianca")]
        public dettaglioPrescrizioneRicettaBiancaType[] dettaglioPrescrizioneRicettaBianca {
            get {
                return this.dettaglioPrescrizioneRicettaBiancaField;
            }
            set {
                this.dettaglioPrescrizioneRicettaBiancaField = value;
            }
        }
        
        public string nrbe {
            get {
                return this.nrbeField;
            }
            set {
                this.nrbeField = value;
            }
        }
        
        public string pinNrbe {
            get {
                return this.pinNrbeField;
            }
            set {
                this.pinNrbeField = value;
            }
        }

        public string statoProcesso {
            get {
                return this.statoProcessoField;
            }
            set {
                this.statoProcessoField = value;
            }
        }

        public string codCatRicetta {
            get {
                return this.codCatRicettaField;
            }
            set {
                this.codCatRicettaField = value;
            }
        }

        public string dataInserimento {
            get {
                return this.dataInserimentoField;
            }
            set {
                this.dataInserimentoField = value;
            }
        }

        public string codEsitoVisualizzazione {
            get {
                return this.codEsitoVisualizzazioneField;
            }
            set {
                this.codEsitoVisualizzazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("opzioniResponse")]
        public opzioniType[] opzioniResponse {
            get {
                return this.opzioniResponseField;
            }
            set {
                this.opzioniResponseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("erroreRicetta")]
        public erroreRicettaType[] erroreRicetta {
            get {
                return this.erroreRicettaField;
            }
            set {
                this.erroreRicettaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("comunicazione")]
        public comunicazioneType[] comunicazione {
            get {
                return this.comunicazioneField;
            }
            set {
                this.comunicazioneField = value;
            }
        }
        
        public string flagPromemoria {
            get {
                return this.flagPromemoriaField;
            }
            set {
                this.flagPromemoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] pdfPromemoria {
            get {
                return this.pdfPromemoriaField;
            }
            set {
                this.pdfPromemoriaField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class CallvisualizzaPrescrittoRicettaBiancaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CallvisualizzaPrescrittoRicettaBiancaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public VisualizzaPrescrittoRicettaBiancaRicevuta Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((VisualizzaPrescrittoRicettaBiancaRicevuta)(this.results[0]));
            }
        }
    }
}
