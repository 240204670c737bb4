namespace GarroRex.InvioDematDogeServiceReference {
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="QAK.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class QAK2CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public QAK2CONTENT() {
            this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(717442482 << 4 ^ -1405748700);
            this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(520046849 ^ 520035401);
            this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1635816461 + -1104058721) ^ 1555166108);
            this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-204419579 >> 3 ^ -25478944);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="QAK.4.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class QAK4CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public QAK4CONTENT() {
            this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1642142103 ^ -1642084570);
            this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1503809014 ^ 1503832326);
            this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1550010269 >> 1 ^ 774931092);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="QAK.5.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class QAK5CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public QAK5CONTENT() {
            this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1856886675 ^ 1856829155);
            this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1635816461 + -1104058721) ^ 1555052130);
            this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1655280951 ^ -1655223371);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="QAK.6.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class QAK6CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public QAK6CONTENT() {
            this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1068382343 ^ -1068439840);
            this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1405555960 ^ -1405612040);
            this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-2101722823 ^ 2101649250);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="SQR_S25.SCHEDULE.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class SQR_S25SCHEDULECONTENT {
        
        private SCHCONTENT sCHField;
        
        private TQ1CONTENT1[] tQ1Field;
        
        private NTECONTENT[] nTEField;
        
        private SQR_S25PATIENTCONTENT sQR_S25PATIENTField;
        
        private SQR_S25RESOURCESCONTENT[] sQR_S25RESOURCESField;
        
        public SCHCONTENT SCH {
            get {
                return this.sCHField;
            }
            set {
                this.sCHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ1")]
        public TQ1CONTENT1[] TQ1 {
            get {
                return this.tQ1Field;
            }
            set {
                this.tQ1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NTE")]
        public NTECONTENT[] NTE {
            get {
                return this.nTEField;
            }
            set {
                this.nTEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SQR_S25.PATIENT")]
        public SQR_S25PATIENTCONTENT SQR_S25PATIENT {
            get {
                return this.sQR_S25PATIENTField;
            }
            set {
                this.sQR_S25PATIENTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SQR_S25.RESOURCES")]
        public SQR_S25RESOURCESCONTENT[] SQR_S25RESOURCES {
            get {
                return this.sQR_S25RESOURCESField;
            }
            set {
                this.sQR_S25RESOURCESField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="SCH.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class SCHCONTENT {
        
        private SCH1CONTENT sCH1Field;
        
        private SCH2CONTENT sCH2Field;
        
        private SCH3CONTENT sCH3Field;
        
        private SCH4CONTENT sCH4Field;
        
        private SCH5CONTENT sCH5Field;
        
        private SCH6CONTENT sCH6Field;
        
        private SCH7CONTENT sCH7Field;
        
        private SCH8CONTENT sCH8Field;
        
        private SCH9CONTENT sCH9Field;
        
        private SCH10CONTENT sCH10Field;
        
        private SCH11CONTENT[] sCH11Field;
        
        private SCH12CONTENT[] sCH12Field;
        
        private SCH13CONTENT sCH13Field;
        
        private SCH14CONTENT[] sCH14Field;
        
        private SCH15CONTENT sCH15Field;
        
        private SCH16CONTENT[] sCH16Field;
        
        private SCH17CONTENT sCH17Field;
        
        private SCH18CONTENT[] sCH18Field;
        
        private SCH19CONTENT sCH19Field;
        
        private SCH20CONTENT[] sCH20Field;
        
        private SCH21CONTENT[] sCH21Field;
        
        private SCH22CONTENT sCH22Field;
        
        private SCH23CONTENT sCH23Field;
        
        private SCH24CONTENT sCH24Field;
        
        private SCH25CONTENT sCH25Field;
        
        private SCH26CONTENT[] sCH26Field;
        
        private SCH27CONTENT[] sCH27Field;
        
        private System.Xml.XmlElement anyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.1")]
        public SCH1CONTENT SCH1 {
            get {
                return this.sCH1Field;
            }
            set {
                this.sCH1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.2")]
        public SCH2CONTENT SCH2 {
            get {
                return this.sCH2Field;
            }
            set {
                this.sCH2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.3")]
        public SCH3CONTENT SCH3 {
            get {
                return this.sCH3Field;
            }
            set {
                this.sCH3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.4")]
        public SCH4CONTENT SCH4 {
            get {
                return this.sCH4Field;
            }
            set {
                this.sCH4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.5")]
        public SCH5CONTENT SCH5 {
            get {
                return this.sCH5Field;
            }
            set {
                this.sCH5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.6")]
        public SCH6CONTENT SCH6 {
            get {
                return this.sCH6Field;
            }
            set {
                this.sCH6Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.7")]
        public SCH7CONTENT SCH7 {
            get {
                return this.sCH7Field;
            }
            set {
                this.sCH7Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.8")]
        public SCH8CONTENT SCH8 {
            get {
                return this.sCH8Field;
            }
            set {
                this.sCH8Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.9")]
        public SCH9CONTENT SCH9 {
            get {
                return this.sCH9Field;
            }
            set {
                this.sCH9Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.10")]
        public SCH10CONTENT SCH10 {
            get {
                return this.sCH10Field;
            }
            set {
                this.sCH10Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.11")]
        public SCH11CONTENT[] SCH11 {
            get {
                return this.sCH11Field;
            }
            set {
                this.sCH11Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.12")]
        public SCH12CONTENT[] SCH12 {
            get {
                return this.sCH12Field;
            }
            set {
                this.sCH12Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.13")]
        public SCH13CONTENT SCH13 {
            get {
                return this.sCH13Field;
            }
            set {
                this.sCH13Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.14")]
        public SCH14CONTENT[] SCH14 {
            get {
                return this.sCH14Field;
            }
            set {
                this.sCH14Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.15")]
        public SCH15CONTENT SCH15 {
            get {
                return this.sCH15Field;
            }
            set {
                this.sCH15Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.16")]
        public SCH16CONTENT[] SCH16 {
            get {
                return this.sCH16Field;
            }
            set {
                this.sCH16Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.17")]
        public SCH17CONTENT SCH17 {
            get {
                return this.sCH17Field;
            }
            set {
                this.sCH17Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.18")]
        public SCH18CONTENT[] SCH18 {
            get {
                return this.sCH18Field;
            }
            set {
                this.sCH18Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.19")]
        public SCH19CONTENT SCH19 {
            get {
                return this.sCH19Field;
            }
            set {
                this.sCH19Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.20")]
        public SCH20CONTENT[] SCH20 {
            get {
                return this.sCH20Field;
            }
            set {
                this.sCH20Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.21")]
        public SCH21CONTENT[] SCH21 {
            get {
                return this.sCH21Field;
            }
            set {
                this.sCH21Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.22")]
        public SCH22CONTENT SCH22 {
            get {
                return this.sCH22Field;
            }
            set {
                this.sCH22Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.23")]
        public SCH23CONTENT SCH23 {
            get {
                return this.sCH23Field;
            }
            set {
                this.sCH23Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.24")]
        public SCH24CONTENT SCH24 {
            get {
                return this.sCH24Field;
            }
            set {
                this.sCH24Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.25")]
        public SCH25CONTENT SCH25 {
            get {
                return this.sCH25Field;
            }
            set {
                this.sCH25Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.26")]
        public SCH26CONTENT[] SCH26 {
            get {
                return this.sCH26Field;
            }
            set {
                this.sCH26Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SCH.27")]
        public SCH27CONTENT[] SCH27 {
            get {
                return this.sCH27Field;
            }
            set {
                this.sCH27Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="SCH.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class SCH3CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public SCH3CONTENT() {
            this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(520046849 ^ 519989445);
            this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-2033717007 - -1186520285) ^ -847238850);
            this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~2063075403 ^ -2063149446);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="SCH.9.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class SCH9CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public SCH9CONTENT() {
            this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1804436813 - -329157722) ^ -1475336455);
            this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1910637998 ^ -1910694238);
            this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(2070044989 + 558193690) ^ -1666802519);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="SCH.11.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class SCH11CONTENT : TQ {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public SCH11CONTENT() {
            this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1720964360 ^ 1720907554);
            this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-547087695 ^ -547014523);
            this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1405555960 ^ -1405499084);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXG3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXE1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QRF9CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(URS9CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH11CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR27CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(INV14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ECD4CONTENT))]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class TQ {
        
        private TQ1CONTENT tQ1Field;
        
        private TQ2CONTENT tQ2Field;
        
        private TQ3CONTENT tQ3Field;
        
        private TQ4CONTENT tQ4Field;
        
        private TQ5CONTENT tQ5Field;
        
        private TQ6CONTENT tQ6Field;
        
        private TQ7CONTENT tQ7Field;
        
        private TQ8CONTENT tQ8Field;
        
        private TQ9CONTENT tQ9Field;
        
        private TQ10CONTENT tQ10Field;
        
        private TQ11CONTENT tQ11Field;
        
        private TQ12CONTENT1 tQ12Field;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.1")]
        public TQ1CONTENT TQ1 {
            get {
                return this.tQ1Field;
            }
            set {
                this.tQ1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.2")]
        public TQ2CONTENT TQ2 {
            get {
                return this.tQ2Field;
            }
            set {
                this.tQ2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.3")]
        public TQ3CONTENT TQ3 {
            get {
                return this.tQ3Field;
            }
            set {
                this.tQ3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.4")]
        public TQ4CONTENT TQ4 {
            get {
                return this.tQ4Field;
            }
            set {
                this.tQ4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.5")]
        public TQ5CONTENT TQ5 {
            get {
                return this.tQ5Field;
            }
            set {
                this.tQ5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.6")]
        public TQ6CONTENT TQ6 {
            get {
                return this.tQ6Field;
            }
            set {
                this.tQ6Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.7")]
        public TQ7CONTENT TQ7 {
            get {
                return this.tQ7Field;
            }
            set {
                this.tQ7Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.8")]
        public TQ8CONTENT TQ8 {
            get {
                return this.tQ8Field;
            }
            set {
                this.tQ8Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.9")]
        public TQ9CONTENT TQ9 {
            get {
                return this.tQ9Field;
            }
            set {
                this.tQ9Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.10")]
        public TQ10CONTENT TQ10 {
            get {
                return this.tQ10Field;
            }
            set {
                this.tQ10Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.11")]
        public TQ11CONTENT TQ11 {
            get {
                return this.tQ11Field;
            }
            set {
                this.tQ11Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TQ.12")]
        public TQ12CONTENT1 TQ12 {
            get {
                return this.tQ12Field;
            }
            set {
                this.tQ12Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName="TQ.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    public class TQ1CONTENT : CQ {
        
        private string typeField;
        
        private string longNameField;
        
        public TQ1CONTENT() {
            this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(2113968887 + 327524910) ^ -1853415597);
            this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1810711400 << 1 ^ -673471314);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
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
}
