namespace BrabeVio.ElencoSinteticoServiceReference {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoanaliticoesitoricette.dto.auxservices.mir.sanita.finanze.it")]
    public class ElencoAnaliticoEsitoRicetteDTO : BustaTS {
        private ElencoEsitoRicetteRecord[] elencoEsitoRicetteRecordsField;

        private string dataFineRangeField;

        private string dataIniRangeField;

        private System.Nullable<bool> isOperazioneValidaField;

        private MessageObj[] listaMessaggiField;

        private string operazioneField;

        private string pinCodeInField;

        private string protocolloSacField;

        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public ElencoEsitoRicetteRecord[] elencoEsitoRicetteRecords {
            get {
                return this.elencoEsitoRicetteRecordsField;
            }
            set {
                this.elencoEsitoRicetteRecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public string dataFineRange {
            get {
                return this.dataFineRangeField;
            }
            set {
                this.dataFineRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public string dataIniRange {
            get {
                return this.dataIniRangeField;
            }
            set {
                this.dataIniRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<bool> isOperazioneValida {
            get {
                return this.isOperazioneValidaField;
            }
            set {
                this.isOperazioneValidaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public MessageObj[] listaMessaggi {
            get {
                return this.listaMessaggiField;
            }
            set {
                this.listaMessaggiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public string operazione {
            get {
                return this.operazioneField;
            }
            set {
                this.operazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public string pinCodeIn {
            get {
                return this.pinCodeInField;
            }
            set {
                this.pinCodeInField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public string protocolloSac {
            get {
                return this.protocolloSacField;
            }
            set {
                this.protocolloSacField = value;
            }
        }
    }
}
namespace BrabeVio.ElencoSinteticoServiceReference {
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public class visualizzaElencoStatoInviiCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal visualizzaElencoStatoInviiCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ElencoSinteticoStatoInviiDTO Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ElencoSinteticoStatoInviiDTO)(this.results[0]));
            }
        }
    }
}
