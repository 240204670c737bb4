namespace PelleRa.Flussi59BisReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistito {
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito tipologiaAssistitoField;
        
        private string idAssistitoField;
        
        private string idRegionaleAssistitoField;
        
        private string cognomeAssistitoField;
        
        private string nomeAssistitoField;
        
        private System.DateTime dataNascitaAssistitoField;
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito sessoAssistitoField;
        
        private string oscuramDatiField;
        
        private string numTessSasnField;
        
        private string socNavigazField;
        
        private string statoEsteroField;
        
        private string istituzCompetenteField;
        
        private string numIdentPersField;
        
        private string numIdentTessField;
        
        private System.DateTime dataScadTesseraField;
        
        private bool dataScadTesseraFieldSpecified;
        
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito TipologiaAssistito {
            get {
                return this.tipologiaAssistitoField;
            }
            set {
                this.tipologiaAssistitoField = value;
            }
        }
        
        public string IdAssistito {
            get {
                return this.idAssistitoField;
            }
            set {
                this.idAssistitoField = value;
            }
        }
        
        public string IdRegionaleAssistito {
            get {
                return this.idRegionaleAssistitoField;
            }
            set {
                this.idRegionaleAssistitoField = value;
            }
        }
        
        public string CognomeAssistito {
            get {
                return this.cognomeAssistitoField;
            }
            set {
                this.cognomeAssistitoField = value;
            }
        }
        
        public string NomeAssistito {
            get {
                return this.nomeAssistitoField;
            }
            set {
                this.nomeAssistitoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataNascitaAssistito {
            get {
                return this.dataNascitaAssistitoField;
            }
            set {
                this.dataNascitaAssistitoField = value;
            }
        }
        
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito SessoAssistito {
            get {
                return this.sessoAssistitoField;
            }
            set {
                this.sessoAssistitoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string OscuramDati {
            get {
                return this.oscuramDatiField;
            }
            set {
                this.oscuramDatiField = value;
            }
        }
        
        public string NumTessSasn {
            get {
                return this.numTessSasnField;
            }
            set {
                this.numTessSasnField = value;
            }
        }
        
        public string SocNavigaz {
            get {
                return this.socNavigazField;
            }
            set {
                this.socNavigazField = value;
            }
        }
        
        public string StatoEstero {
            get {
                return this.statoEsteroField;
            }
            set {
                this.statoEsteroField = value;
            }
        }
        
        public string IstituzCompetente {
            get {
                return this.istituzCompetenteField;
            }
            set {
                this.istituzCompetenteField = value;
            }
        }
        
        public string NumIdentPers {
            get {
                return this.numIdentPersField;
            }
            set {
                this.numIdentPersField = value;
            }
        }
        
        public string NumIdentTess {
            get {
                return this.numIdentTessField;
            }
            set {
                this.numIdentTessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataScadTessera {
            get {
                return this.dataScadTesseraField;
            }
            set {
                this.dataScadTesseraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataScadTesseraSpecified {
            get {
                return this.dataScadTesseraFieldSpecified;
            }
            set {
                this.dataScadTesseraFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BIS {
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicovero[] richiestaRicoveroField;
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccesso[] accessoField;
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISPpip[] ppipField;
        
        [System.Xml.Serialization.XmlElementAttribute("RichiestaRicovero")]
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicovero[] RichiestaRicovero {
            get {
                return this.richiestaRicoveroField;
            }
            set {
                this.richiestaRicoveroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Accesso")]
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccesso[] Accesso {
            get {
                return this.accessoField;
            }
            set {
                this.accessoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Ppip")]
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISPpip[] Ppip {
            get {
                return this.ppipField;
            }
            set {
                this.ppipField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicovero {
        
        private long idRecordArt59BISField;
        
        private System.DateTime dataRicoveroField;
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroTipologiaRicovero tipologiaRicoveroField;
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroMotivo motivoField;
        
        public long IdRecordArt59BIS {
            get {
                return this.idRecordArt59BISField;
            }
            set {
                this.idRecordArt59BISField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataRicovero {
            get {
                return this.dataRicoveroField;
            }
            set {
                this.dataRicoveroField = value;
            }
        }
        
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroTipologiaRicovero TipologiaRicovero {
            get {
                return this.tipologiaRicoveroField;
            }
            set {
                this.tipologiaRicoveroField = value;
            }
        }
        
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroMotivo Motivo {
            get {
                return this.motivoField;
            }
            set {
                this.motivoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroMotivo {
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroMotivoDiagnosiICD9 diagnosiICD9Field;
        
        private object diagnosiTestoLiberoField;
        
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroMotivoDiagnosiICD9 DiagnosiICD9 {
            get {
                return this.diagnosiICD9Field;
            }
            set {
                this.diagnosiICD9Field = value;
            }
        }
        
        public object DiagnosiTestoLibero {
            get {
                return this.diagnosiTestoLiberoField;
            }
            set {
                this.diagnosiTestoLiberoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroMotivoDiagnosiICD9 {
        
        private object codiceDiagnosiICD9Field;
        
        private object descrDiagnosiICD9Field;
        
        public object CodiceDiagnosiICD9 {
            get {
                return this.codiceDiagnosiICD9Field;
            }
            set {
                this.codiceDiagnosiICD9Field = value;
            }
        }
        
        public object DescrDiagnosiICD9 {
            get {
                return this.descrDiagnosiICD9Field;
            }
            set {
                this.descrDiagnosiICD9Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccesso {
        
        private long idRecordArt59BISField;
        
        private System.DateTime dataAccessoField;
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso tipologiaAccessoField;
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoMotivo motivoField;
        
        private long quantitaField;
        
        public long IdRecordArt59BIS {
            get {
                return this.idRecordArt59BISField;
            }
            set {
                this.idRecordArt59BISField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataAccesso {
            get {
                return this.dataAccessoField;
            }
            set {
                this.dataAccessoField = value;
            }
        }
        
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso TipologiaAccesso {
            get {
                return this.tipologiaAccessoField;
            }
            set {
                this.tipologiaAccessoField = value;
            }
        }
        
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoMotivo Motivo {
            get {
                return this.motivoField;
            }
            set {
                this.motivoField = value;
            }
        }
        
        public long Quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoMotivo {
        
        private invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoMotivoDiagnosiICD9 diagnosiICD9Field;
        
        private object diagnosiTestoLiberoField;
        
        public invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoMotivoDiagnosiICD9 DiagnosiICD9 {
            get {
                return this.diagnosiICD9Field;
            }
            set {
                this.diagnosiICD9Field = value;
            }
        }
        
        public object DiagnosiTestoLibero {
            get {
                return this.diagnosiTestoLiberoField;
            }
            set {
                this.diagnosiTestoLiberoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoMotivoDiagnosiICD9 {
        
        private object codiceDiagnosiICD9Field;
        
        private object descrDiagnosiICD9Field;
        
        public object CodiceDiagnosiICD9 {
            get {
                return this.codiceDiagnosiICD9Field;
            }
            set {
                this.codiceDiagnosiICD9Field = value;
            }
        }
        
        public object DescrDiagnosiICD9 {
            get {
                return this.descrDiagnosiICD9Field;
            }
            set {
                this.descrDiagnosiICD9Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISPpip {
        
        private long idRecordArt59BISField;
        
        private System.DateTime dataPpipField;
        
        private string tipologiaPpipField;
        
        private object descrizionePpipField;
        
        private long quantitaField;
        
        public long IdRecordArt59BIS {
            get {
                return this.idRecordArt59BISField;
            }
            set {
                this.idRecordArt59BISField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataPpip {
            get {
                return this.dataPpipField;
            }
            set {
                this.dataPpipField = value;
            }
        }
        
        public string TipologiaPpip {
            get {
                return this.tipologiaPpipField;
            }
            set {
                this.tipologiaPpipField = value;
            }
        }
        
        public object DescrizionePpip {
            get {
                return this.descrizionePpipField;
            }
            set {
                this.descrizionePpipField = value;
            }
        }
        
        public long Quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_STILIVITA_NORLEBEX {
        
        private invioFlussoRequestOP_MMG_STILIVITA_FVGV1 itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("V1")]
        public invioFlussoRequestOP_MMG_STILIVITA_FVGV1 Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_STILIVITA_FVGV1 {
        
        private invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEX mMG_STILIVITA_NORLEBEXField;
        
        public invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEX MMG_STILIVITA_NORLEBEX {
            get {
                return this.mMG_STILIVITA_NORLEBEXField;
            }
            set {
                this.mMG_STILIVITA_NORLEBEXField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEX {
        
        private long idRichiestaField;
        
        private System.DateTime dataOraProduzioneField;
        
        private string periodoField;
        
        private string codiceRegioneAslField;
        
        private invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedico medicoField;
        
        public long IdRichiesta {
            get {
                return this.idRichiestaField;
            }
            set {
                this.idRichiestaField = value;
            }
        }
        
        public System.DateTime DataOraProduzione {
            get {
                return this.dataOraProduzioneField;
            }
            set {
                this.dataOraProduzioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYearMonth")]
        public string Periodo {
            get {
                return this.periodoField;
            }
            set {
                this.periodoField = value;
            }
        }
        
        public string CodiceRegioneAsl {
            get {
                return this.codiceRegioneAslField;
            }
            set {
                this.codiceRegioneAslField = value;
            }
        }
        
        public invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedico Medico {
            get {
                return this.medicoField;
            }
            set {
                this.medicoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedico {
        
        private string codiceRegionaleMedicoField;
        
        private string codiceFiscaleMedicoField;
        
        private string cognomeMedicoField;
        
        private string nomeMedicoField;
        
        private invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistito[] assistitoField;
        
        public string CodiceRegionaleMedico {
            get {
                return this.codiceRegionaleMedicoField;
            }
            set {
                this.codiceRegionaleMedicoField = value;
            }
        }
        
        public string CodiceFiscaleMedico {
            get {
                return this.codiceFiscaleMedicoField;
            }
            set {
                this.codiceFiscaleMedicoField = value;
            }
        }
        
        public string CognomeMedico {
            get {
                return this.cognomeMedicoField;
            }
            set {
                this.cognomeMedicoField = value;
            }
        }
        
        public string NomeMedico {
            get {
                return this.nomeMedicoField;
            }
            set {
                this.nomeMedicoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Assistito")]
        public invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistito[] Assistito {
            get {
                return this.assistitoField;
            }
            set {
                this.assistitoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistito {
        
        private long idRecordAssistitoField;
        
        private invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistito datiAnagraficiAssistitoField;
        
        private invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazione[] stiliDiVitaField;
        
        public long IdRecordAssistito {
            get {
                return this.idRecordAssistitoField;
            }
            set {
                this.idRecordAssistitoField = value;
            }
        }
        
        public invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistito DatiAnagraficiAssistito {
            get {
                return this.datiAnagraficiAssistitoField;
            }
            set {
                this.datiAnagraficiAssistitoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Rilevazione", IsNullable=false)]
        public invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazione[] StiliDiVita {
            get {
                return this.stiliDiVitaField;
            }
            set {
                this.stiliDiVitaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://sanita.dalbeno.it/flussiTelematiciMMG/services/xsd")]
    public class invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistito {
        
        private invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito tipologiaAssistitoField;
        
        private string idAssistitoField;
        
        private string idRegionaleAssistitoField;
        
        private string cognomeAssistitoField;
        
        private string nomeAssistitoField;
        
        private System.DateTime dataNascitaAssistitoField;
        
        private invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito sessoAssistitoField;
        
        private string oscuramDatiField;
        
        private string numTessSasnField;
        
        private string socNavigazField;
        
        private string statoEsteroField;
        
        private string istituzCompetenteField;
        
        private string numIdentPersField;
        
        private string numIdentTessField;
        
        private System.DateTime dataScadTesseraField;
        
        private bool dataScadTesseraFieldSpecified;
        
        public invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito TipologiaAssistito {
            get {
                return this.tipologiaAssistitoField;
            }
            set {
                this.tipologiaAssistitoField = value;
            }
        }
        
        public string IdAssistito {
            get {
                return this.idAssistitoField;
            }
            set {
                this.idAssistitoField = value;
            }
        }
        
        public string IdRegionaleAssistito {
            get {
                return this.idRegionaleAssistitoField;
            }
            set {
                this.idRegionaleAssistitoField = value;
            }
        }
        
        public string CognomeAssistito {
            get {
                return this.cognomeAssistitoField;
            }
            set {
                this.cognomeAssistitoField = value;
            }
        }
        
        public string NomeAssistito {
            get {
                return this.nomeAssistitoField;
            }
            set {
                this.nomeAssistitoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataNascitaAssistito {
            get {
                return this.dataNascitaAssistitoField;
            }
            set {
                this.dataNascitaAssistitoField = value;
            }
        }
        
        public invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito SessoAssistito {
            get {
                return this.sessoAssistitoField;
            }
            set {
                this.sessoAssistitoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string OscuramDati {
            get {
                return this.oscuramDatiField;
            }
            set {
                this.oscuramDatiField = value;
            }
        }
        
        public string NumTessSasn {
            get {
                return this.numTessSasnField;
            }
            set {
                this.numTessSasnField = value;
            }
        }
        
        public string SocNavigaz {
            get {
                return this.socNavigazField;
            }
            set {
                this.socNavigazField = value;
            }
        }
        
        public string StatoEstero {
            get {
                return this.statoEsteroField;
            }
            set {
                this.statoEsteroField = value;
            }
        }
        
        public string IstituzCompetente {
            get {
                return this.istituzCompetenteField;
            }
            set {
                this.istituzCompetenteField = value;
            }
        }
        
        public string NumIdentPers {
            get {
                return this.numIdentPersField;
            }
            set {
                this.numIdentPersField = value;
            }
        }
        
        public string NumIdentTess {
            get {
                return this.numIdentTessField;
            }
            set {
                this.numIdentTessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataScadTessera {
            get {
                return this.dataScadTesseraField;
            }
            set {
                this.dataScadTesseraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataScadTesseraSpecified {
            get {
                return this.dataScadTesseraFieldSpecified;
            }
            set {
                this.dataScadTesseraFieldSpecified = value;
            }
        }
    }
}
