namespace GarroRex.InvioDematDogeServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PID.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PIDCONTENT {
        
        private PID1CONTENT pID1Field;
        
        private PID2CONTENT pID2Field;
        
        private PID3CONTENT[] pID3Field;
        
        private PID4CONTENT[] pID4Field;
        
        private PID5CONTENT[] pID5Field;
        
        private PID6CONTENT[] pID6Field;
        
        private PID7CONTENT pID7Field;
        
        private PID8CONTENT pID8Field;
        
        private PID9CONTENT[] pID9Field;
        
        private PID10CONTENT[] pID10Field;
        
        private PID11CONTENT[] pID11Field;
        
        private PID12CONTENT pID12Field;
        
        private PID13CONTENT[] pID13Field;
        
        private PID14CONTENT[] pID14Field;
        
        private PID15CONTENT pID15Field;
        
        private PID16CONTENT pID16Field;
        
        private PID17CONTENT pID17Field;
        
        private PID18CONTENT pID18Field;
        
        private PID19CONTENT pID19Field;
        
        private PID20CONTENT pID20Field;
        
        private PID21CONTENT[] pID21Field;
        
        private PID22CONTENT[] pID22Field;
        
        private PID23CONTENT pID23Field;
        
        private PID24CONTENT pID24Field;
        
        private PID25CONTENT pID25Field;
        
        private PID26CONTENT[] pID26Field;
        
        private PID27CONTENT pID27Field;
        
        private PID28CONTENT pID28Field;
        
        private PID29CONTENT pID29Field;
        
        private PID30CONTENT pID30Field;
        
        private PID31CONTENT pID31Field;
        
        private PID32CONTENT[] pID32Field;
        
        private PID33CONTENT pID33Field;
        
        private PID34CONTENT pID34Field;
        
        private PID35CONTENT pID35Field;
        
        private PID36CONTENT pID36Field;
        
        private PID37CONTENT pID37Field;
        
        private PID38CONTENT pID38Field;
        
        private PID39CONTENT[] pID39Field;
        
        private System.Xml.XmlElement anyField;
        
        [System.Xml.Serialization.XmlElementAttribute("PID.1")]
        public PID1CONTENT PID1 {
            get {
                return this.pID1Field;
            }
            set {
                this.pID1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.2")]
        public PID2CONTENT PID2 {
            get {
                return this.pID2Field;
            }
            set {
                this.pID2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.3")]
        public PID3CONTENT[] PID3 {
            get {
                return this.pID3Field;
            }
            set {
                this.pID3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.4")]
        public PID4CONTENT[] PID4 {
            get {
                return this.pID4Field;
            }
            set {
                this.pID4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.5")]
        public PID5CONTENT[] PID5 {
            get {
                return this.pID5Field;
            }
            set {
                this.pID5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.6")]
        public PID6CONTENT[] PID6 {
            get {
                return this.pID6Field;
            }
            set {
                this.pID6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.7")]
        public PID7CONTENT PID7 {
            get {
                return this.pID7Field;
            }
            set {
                this.pID7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.8")]
        public PID8CONTENT PID8 {
            get {
                return this.pID8Field;
            }
            set {
                this.pID8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.9")]
        public PID9CONTENT[] PID9 {
            get {
                return this.pID9Field;
            }
            set {
                this.pID9Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.10")]
        public PID10CONTENT[] PID10 {
            get {
                return this.pID10Field;
            }
            set {
                this.pID10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.11")]
        public PID11CONTENT[] PID11 {
            get {
                return this.pID11Field;
            }
            set {
                this.pID11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.12")]
        public PID12CONTENT PID12 {
            get {
                return this.pID12Field;
            }
            set {
                this.pID12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.13")]
        public PID13CONTENT[] PID13 {
            get {
                return this.pID13Field;
            }
            set {
                this.pID13Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.14")]
        public PID14CONTENT[] PID14 {
            get {
                return this.pID14Field;
            }
            set {
                this.pID14Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.15")]
        public PID15CONTENT PID15 {
            get {
                return this.pID15Field;
            }
            set {
                this.pID15Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.16")]
        public PID16CONTENT PID16 {
            get {
                return this.pID16Field;
            }
            set {
                this.pID16Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.17")]
        public PID17CONTENT PID17 {
            get {
                return this.pID17Field;
            }
            set {
                this.pID17Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.18")]
        public PID18CONTENT PID18 {
            get {
                return this.pID18Field;
            }
            set {
                this.pID18Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.19")]
        public PID19CONTENT PID19 {
            get {
                return this.pID19Field;
            }
            set {
                this.pID19Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.20")]
        public PID20CONTENT PID20 {
            get {
                return this.pID20Field;
            }
            set {
                this.pID20Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.21")]
        public PID21CONTENT[] PID21 {
            get {
                return this.pID21Field;
            }
            set {
                this.pID21Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.22")]
        public PID22CONTENT[] PID22 {
            get {
                return this.pID22Field;
            }
            set {
                this.pID22Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.23")]
        public PID23CONTENT PID23 {
            get {
                return this.pID23Field;
            }
            set {
                this.pID23Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.24")]
        public PID24CONTENT PID24 {
            get {
                return this.pID24Field;
            }
            set {
                this.pID24Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.25")]
        public PID25CONTENT PID25 {
            get {
                return this.pID25Field;
            }
            set {
                this.pID25Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.26")]
        public PID26CONTENT[] PID26 {
            get {
                return this.pID26Field;
            }
            set {
                this.pID26Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.27")]
        public PID27CONTENT PID27 {
            get {
                return this.pID27Field;
            }
            set {
                this.pID27Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.28")]
        public PID28CONTENT PID28 {
            get {
                return this.pID28Field;
            }
            set {
                this.pID28Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.29")]
        public PID29CONTENT PID29 {
            get {
                return this.pID29Field;
            }
            set {
                this.pID29Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.30")]
        public PID30CONTENT PID30 {
            get {
                return this.pID30Field;
            }
            set {
                this.pID30Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.31")]
        public PID31CONTENT PID31 {
            get {
                return this.pID31Field;
            }
            set {
                this.pID31Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.32")]
        public PID32CONTENT[] PID32 {
            get {
                return this.pID32Field;
            }
            set {
                this.pID32Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.33")]
        public PID33CONTENT PID33 {
            get {
                return this.pID33Field;
            }
            set {
                this.pID33Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.34")]
        public PID34CONTENT PID34 {
            get {
                return this.pID34Field;
            }
            set {
                this.pID34Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.35")]
        public PID35CONTENT PID35 {
            get {
                return this.pID35Field;
            }
            set {
                this.pID35Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.36")]
        public PID36CONTENT PID36 {
            get {
                return this.pID36Field;
            }
            set {
                this.pID36Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.37")]
        public PID37CONTENT PID37 {
            get {
                return this.pID37Field;
            }
            set {
                this.pID37Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.38")]
        public PID38CONTENT PID38 {
            get {
                return this.pID38Field;
            }
            set {
                this.pID38Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PID.39")]
        public PID39CONTENT[] PID39 {
            get {
                return this.pID39Field;
            }
            set {
                this.pID39Field = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PID.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PID1CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PID1CONTENT() {
            this.itemField = "1";
            this.typeField = "SI";
            this.longNameField = "1";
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
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PID.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PID2CONTENT : CX {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public PID2CONTENT() {
            this.itemField = "2";
            this.typeField = "CK";
            this.longNameField = "Patient External Identifier";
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
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDM11CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID21CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NK133CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NK112CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORG5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PD110CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV150CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV119CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(STF2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN149CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN21CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FT130CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN110CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN32CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GT119CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GT12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GT129CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DB13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN225CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BLG3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN226CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN261CONTENT))]
    public class CX {
        
        private CX1CONTENT cX1Field;
        
        private CX2CONTENT cX2Field;
        
        private CX3CONTENT cX3Field;
        
        private CX4CONTENT cX4Field;
        
        private CX5CONTENT cX5Field;
        
        private CX6CONTENT cX6Field;
        
        private CX7CONTENT cX7Field;
        
        private CX8CONTENT cX8Field;
        
        private CX9CONTENT cX9Field;
        
        private CX10CONTENT cX10Field;
        
        [System.Xml.Serialization.XmlElementAttribute("CX.1")]
        public CX1CONTENT CX1 {
            get {
                return this.cX1Field;
            }
            set {
                this.cX1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CX.2")]
        public CX2CONTENT CX2 {
            get {
                return this.cX2Field;
            }
            set {
                this.cX2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CX.3")]
        public CX3CONTENT CX3 {
            get {
                return this.cX3Field;
            }
            set {
                this.cX3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CX.4")]
        public CX4CONTENT CX4 {
            get {
                return this.cX4Field;
            }
            set {
                this.cX4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CX.5")]
        public CX5CONTENT CX5 {
            get {
                return this.cX5Field;
            }
            set {
                this.cX5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CX.6")]
        public CX6CONTENT CX6 {
            get {
                return this.cX6Field;
            }
            set {
                this.cX6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CX.7")]
        public CX7CONTENT CX7 {
            get {
                return this.cX7Field;
            }
            set {
                this.cX7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CX.8")]
        public CX8CONTENT CX8 {
            get {
                return this.cX8Field;
            }
            set {
                this.cX8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CX.9")]
        public CX9CONTENT CX9 {
            get {
                return this.cX9Field;
            }
            set {
                this.cX9Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CX.10")]
        public CX10CONTENT CX10 {
            get {
                return this.cX10Field;
            }
            set {
                this.cX10Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CX.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class CX1CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public CX1CONTENT() {
            this.typeField = "SI";
            this.longNameField = "ID Number";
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
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CX.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class CX2CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public CX2CONTENT() {
            this.typeField = "ST";
            this.longNameField = "Check Digit";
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
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CX.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class CX3CONTENT {
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public CX3CONTENT() {
            this.typeField = "HD";
            this.tableField = "0363";
            this.longNameField = "Assigning Authority";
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CX.5.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class CX5CONTENT {
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public CX5CONTENT() {
            this.typeField = "ST";
            this.tableField = "";
            this.longNameField = "Identifier Type";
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CX.7.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class CX7CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public CX7CONTENT() {
            this.typeField = "ID";
            this.longNameField = "Identifier Type Code";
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
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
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
}
