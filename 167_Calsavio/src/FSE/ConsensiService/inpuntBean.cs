using System.Xml.Serialization;

namespace Calsavio.FSE.ConsensiService
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "it.garnetia.mgc.ws.action")]
    public class inpuntBean : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string applicativoField;

        private string attoreField;

        private string autoreField;

        private System.DateTime dataRiferimentoField;

        private bool dataRiferimentoFieldSpecified;

        private string funzioneChiamanteField;

        private string idOggettoField;

        private string idOggettoPadreField;

        private string idPazienteField;

        private datiAnagrafica datiAnagraficaField;

        private string infoOscuramentoField;

        private string modificabileField;

        private string propagazioneField;

        private string tipoConsensoField;

        private string tipoOggettoField;

        private string tipoOggettoPadreField;

        private string tipoOscuramentoField;

        private string utenteField;

        private string valoreConsensoField;

        private string dichiaranteField;

        private inputDatoAccessorioBean[] datiAccessoriField;

        private inputOggettoBean[] oggettoField;

        private string tokenField;

        private string uniqueIdField;

        private string firmatarioField;

        private string documentoBase64Field;

        private string usaTokenField;

        private string archiviaField;



        private string idDisclosureField;
        private string strutturaField;
        private string requestorIdField;
        private string subjectRoleField;




        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string applicativo
        {
            get
            {
                return this.applicativoField;
            }
            set
            {
                this.applicativoField = value;
                this.RaisePropertyChanged("applicativo");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string attore
        {
            get
            {
                return this.attoreField;
            }
            set
            {
                this.attoreField = value;
                this.RaisePropertyChanged("attore");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string autore
        {
            get
            {
                return this.autoreField;
            }
            set
            {
                this.autoreField = value;
                this.RaisePropertyChanged("autore");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime dataRiferimento
        {
            get
            {
                return this.dataRiferimentoField;
            }
            set
            {
                this.dataRiferimentoField = value;
                this.RaisePropertyChanged("dataRiferimento");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataRiferimentoSpecified
        {
            get
            {
                return this.dataRiferimentoFieldSpecified;
            }
            set
            {
                this.dataRiferimentoFieldSpecified = value;
                this.RaisePropertyChanged("dataRiferimentoSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string funzioneChiamante
        {
            get
            {
                return this.funzioneChiamanteField;
            }
            set
            {
                this.funzioneChiamanteField = value;
                this.RaisePropertyChanged("funzioneChiamante");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string idOggetto
        {
            get
            {
                return this.idOggettoField;
            }
            set
            {
                this.idOggettoField = value;
                this.RaisePropertyChanged("idOggetto");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string idOggettoPadre
        {
            get
            {
                return this.idOggettoPadreField;
            }
            set
            {
                this.idOggettoPadreField = value;
                this.RaisePropertyChanged("idOggettoPadre");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string idPaziente
        {
            get
            {
                return this.idPazienteField;
            }
            set
            {
                this.idPazienteField = value;
                this.RaisePropertyChanged("idPaziente");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public datiAnagrafica datiAnagrafica
        {
            get
            {
                return this.datiAnagraficaField;
            }
            set
            {
                this.datiAnagraficaField = value;
                this.RaisePropertyChanged("datiAnagrafica");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string infoOscuramento
        {
            get
            {
                return this.infoOscuramentoField;
            }
            set
            {
                this.infoOscuramentoField = value;
                this.RaisePropertyChanged("infoOscuramento");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 10, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string modificabile
        {
            get
            {
                return this.modificabileField;
            }
            set
            {
                this.modificabileField = value;
                this.RaisePropertyChanged("modificabile");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 11, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string propagazione
        {
            get
            {
                return this.propagazioneField;
            }
            set
            {
                this.propagazioneField = value;
                this.RaisePropertyChanged("propagazione");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 12, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoConsenso
        {
            get
            {
                return this.tipoConsensoField;
            }
            set
            {
                this.tipoConsensoField = value;
                this.RaisePropertyChanged("tipoConsenso");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 13, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoOggetto
        {
            get
            {
                return this.tipoOggettoField;
            }
            set
            {
                this.tipoOggettoField = value;
                this.RaisePropertyChanged("tipoOggetto");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 14, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoOggettoPadre
        {
            get
            {
                return this.tipoOggettoPadreField;
            }
            set
            {
                this.tipoOggettoPadreField = value;
                this.RaisePropertyChanged("tipoOggettoPadre");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 15, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoOscuramento
        {
            get
            {
                return this.tipoOscuramentoField;
            }
            set
            {
                this.tipoOscuramentoField = value;
                this.RaisePropertyChanged("tipoOscuramento");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 16, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string utente
        {
            get
            {
                return this.utenteField;
            }
            set
            {
                this.utenteField = value;
                this.RaisePropertyChanged("utente");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 17, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string valoreConsenso
        {
            get
            {
                return this.valoreConsensoField;
            }
            set
            {
                this.valoreConsensoField = value;
                this.RaisePropertyChanged("valoreConsenso");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 18, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dichiarante
        {
            get
            {
                return this.dichiaranteField;
            }
            set
            {
                this.dichiaranteField = value;
                this.RaisePropertyChanged("dichiarante");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("datiAccessori", Order = 19, Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public inputDatoAccessorioBean[] datiAccessori
        {
            get
            {
                return this.datiAccessoriField;
            }
            set
            {
                this.datiAccessoriField = value;
                this.RaisePropertyChanged("datiAccessori");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("oggetto", Order = 20, Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public inputOggettoBean[] oggetto
        {
            get
            {
                return this.oggettoField;
            }
            set
            {
                this.oggettoField = value;
                this.RaisePropertyChanged("oggetto");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 21, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
                this.RaisePropertyChanged("token");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 22, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uniqueId
        {
            get
            {
                return this.uniqueIdField;
            }
            set
            {
                this.uniqueIdField = value;
                this.RaisePropertyChanged("uniqueId");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 23, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firmatario
        {
            get
            {
                return this.firmatarioField;
            }
            set
            {
                this.firmatarioField = value;
                this.RaisePropertyChanged("firmatario");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 24, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string documentoBase64
        {
            get
            {
                return this.documentoBase64Field;
            }
            set
            {
                this.documentoBase64Field = value;
                this.RaisePropertyChanged("documentoBase64");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 25, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string usaToken
        {
            get
            {
                return this.usaTokenField;
            }
            set
            {
                this.usaTokenField = value;
                this.RaisePropertyChanged("usaToken");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 26, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string archivia
        {
            get
            {
                return this.archiviaField;
            }
            set
            {
                this.archiviaField = value;
                this.RaisePropertyChanged("archivia");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 27, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string idDisclosure
        {
            get
            {
                return this.idDisclosureField;
            }
            set
            {
                this.idDisclosureField = value;
                this.RaisePropertyChanged("idDisclosure");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 28, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string struttura
        {
            get
            {
                return this.strutturaField;
            }
            set
            {
                this.strutturaField = value;
                this.RaisePropertyChanged("struttura");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 29, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string requestorId
        {
            get
            {
                return this.requestorIdField;
            }
            set
            {
                this.requestorIdField = value;
                this.RaisePropertyChanged("requestorId");
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 30, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string subjectRole
        {
            get
            {
                return this.subjectRoleField;
            }
            set
            {
                this.subjectRoleField = value;
                this.RaisePropertyChanged("subjectRole");
            }
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "it.garnetia.mgc.ws.action")]
    public class datiAnagrafica : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string cognomeField;

        private string nomeField;

        private string codiceFiscaleField;

        private string sessoField;

        private System.DateTime dataDiNascitaField;

        private bool dataDiNascitaFieldSpecified;

        private string luogoDiNascitaField;

        private string indirizzoDiResidenzaField;

        private string civicoDiResidenzaField;

        private string comuneDiResidenzaField;

        private string provinciaDiResidenzaField;

        private string capDiResidenzaField;

        private string codiceMPIField;

        private string codiceCRAField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cognome
        {
            get
            {
                return this.cognomeField;
            }
            set
            {
                this.cognomeField = value;
                this.RaisePropertyChanged("cognome");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nome
        {
            get
            {
                return this.nomeField;
            }
            set
            {
                this.nomeField = value;
                this.RaisePropertyChanged("nome");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codiceFiscale
        {
            get
            {
                return this.codiceFiscaleField;
            }
            set
            {
                this.codiceFiscaleField = value;
                this.RaisePropertyChanged("codiceFiscale");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sesso
        {
            get
            {
                return this.sessoField;
            }
            set
            {
                this.sessoField = value;
                this.RaisePropertyChanged("sesso");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime dataDiNascita
        {
            get
            {
                return this.dataDiNascitaField;
            }
            set
            {
                this.dataDiNascitaField = value;
                this.RaisePropertyChanged("dataDiNascita");
               
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataDiNascitaSpecified
        {
            get
            {
                return this.dataDiNascitaFieldSpecified;
            }
            set
            {
                this.dataDiNascitaFieldSpecified = value;
                this.RaisePropertyChanged("dataDiNascitaSpecified");
            }
            
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string luogoDiNascita
        {
            get
            {
                return this.luogoDiNascitaField;
            }
            set
            {
                this.luogoDiNascitaField = value;
                this.RaisePropertyChanged("luogoDiNascita");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string indirizzoDiResidenza
        {
            get
            {
                return this.indirizzoDiResidenzaField;
            }
            set
            {
                this.indirizzoDiResidenzaField = value;
                this.RaisePropertyChanged("indirizzoDiResidenza");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string civicoDiResidenza
        {
            get
            {
                return this.civicoDiResidenzaField;
            }
            set
            {
                this.civicoDiResidenzaField = value;
                this.RaisePropertyChanged("civicoDiResidenza");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string comuneDiResidenza
        {
            get
            {
                return this.comuneDiResidenzaField;
            }
            set
            {
                this.comuneDiResidenzaField = value;
                this.RaisePropertyChanged("comuneDiResidenza");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string provinciaDiResidenza
        {
            get
            {
                return this.provinciaDiResidenzaField;
            }
            set
            {
                this.provinciaDiResidenzaField = value;
                this.RaisePropertyChanged("provinciaDiResidenza");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 10, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string capDiResidenza
        {
            get
            {
                return this.capDiResidenzaField;
            }
            set
            {
                this.capDiResidenzaField = value;
                this.RaisePropertyChanged("capDiResidenza");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 11, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codiceMPI
        {
            get
            {
                return this.codiceMPIField;
            }
            set
            {
                this.codiceMPIField = value;
                this.RaisePropertyChanged("codiceMPI");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 12, Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codiceCRA
        {
            get
            {
                return this.codiceCRAField;
            }
            set
            {
                this.codiceCRAField = value;
                this.RaisePropertyChanged("codiceCRA");
            }
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
