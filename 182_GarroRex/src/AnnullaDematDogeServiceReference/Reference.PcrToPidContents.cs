namespace GarroRex.AnnullaDematDogeServiceReference {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PID.10.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PID10CONTENT : CE {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        public PID10CONTENT() {
            this.itemField = "C056";
            this.typeField = "IS";
            this.tableField = "0360";
            this.longNameField = "RN";
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PEO.18.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PEO18CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PEO18CONTENT() {
            this.itemField = "O18.1";
            this.typeField = "FT";
            this.longNameField = "Intero";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PEO.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PEO2CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PEO2CONTENT() {
            this.itemField = "O2.1";
            this.typeField = "ID";
            this.longNameField = "Identificativo";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PEO.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PEO1CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PEO1CONTENT() {
            this.itemField = "O1.1";
            this.typeField = "ID";
            this.longNameField = "Identificativo";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PDC.9.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PDC9CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PDC9CONTENT() {
            this.itemField = "PDC1.9";
            this.typeField = "ID";
            this.longNameField = "Condizioni di dimissione";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PDC.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PDC5CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PDC5CONTENT() {
            this.itemField = "PDC1.5";
            this.typeField = "ID";
            this.longNameField = "Tipo di dimissione";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PDC.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PDC2CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PDC2CONTENT() {
            this.itemField = "PDC1.2";
            this.typeField = "ID";
            this.longNameField = "Istituto di dimissione";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PDA.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PDA1CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PDA1CONTENT() {
            this.itemField = "PDA1.1";
            this.typeField = "ID";
            this.longNameField = "Numero codice";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PD1.15.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PD115CONTENT : CE {

        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        public PD115CONTENT() {
            this.itemField = "PD1.15";
            this.typeField = "XCN";
            this.tableField = "0443";
            this.longNameField = "Referente logistico";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PD1.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PD111CONTENT : CE {

        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        public PD111CONTENT() {
            this.itemField = "PD1.11";
            this.typeField = "XAD";
            this.tableField = "0190";
            this.longNameField = "Recapito";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PCR.16.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PCR16CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PCR16CONTENT() {
            this.itemField = "PCR1.16";
            this.typeField = "NM";
            this.longNameField = "Nuovo aumento/riduzione di peso";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PCR.15.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PCR15CONTENT : CE {

        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        public PCR15CONTENT() {
            this.itemField = "PCR1.15";
            this.typeField = "IS";
            this.tableField = "0511";
            this.longNameField = "Lesioni cutanee da pressione";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PCR.14.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PCR14CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PCR14CONTENT() {
            this.itemField = "PCR1.14";
            this.typeField = "ID";
            this.longNameField = "Incontenenza fecale";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PCR.10.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PCR10CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PCR10CONTENT() {
            this.itemField = "PCR1.10";
            this.typeField = "ID";
            this.longNameField = "Uso del catetere";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PCR.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PCR3CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PCR3CONTENT() {
            this.itemField = "PCR1.3";
            this.typeField = "ID";
            this.longNameField = "Esenzioni e protesi sanitarie";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PCR.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PCR1CONTENT : CE {

        private string itemField;

        private string typeField;

        private string longNameField;

        public PCR1CONTENT() {
            this.itemField = "PCR1";
            this.typeField = "CWE";
            this.longNameField = "Stato funzionale";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
}
