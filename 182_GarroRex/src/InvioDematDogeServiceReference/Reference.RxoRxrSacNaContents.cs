namespace GarroRex.InvioDematDogeServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RXO.25.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class RXO25CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;

        public RXO25CONTENT() {
            this.itemField = EncodedStrings.Get(-1295197970 >> 3 ^ -161772237);
            this.typeField = EncodedStrings.Get(579292192 ^ 579315920);
            this.longNameField = EncodedStrings.Get(801375155 ^ 801510793);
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RXO.27.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class RXO27CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;

        public RXO27CONTENT() {
            this.itemField = EncodedStrings.Get(unchecked(-(-441685650)) ^ 441549032);
            this.typeField = EncodedStrings.Get(-1442524538 ^ -1442543666);
            this.tableField = EncodedStrings.Get(unchecked(-(274007063)) ^ -274139611);
            this.longNameField = EncodedStrings.Get(-375067194 ^ 1049524833 ^ -685204871);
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RXO.28.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class RXO28CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;

        public RXO28CONTENT() {
            this.itemField = EncodedStrings.Get(121016912 << 2 ^ 483942342);
            this.typeField = EncodedStrings.Get(~-316391796 ^ 316351875);
            this.longNameField = EncodedStrings.Get(-1067325023 ^ -1067188429);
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RXR.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class RXRCONTENT {
        
        private RXR1CONTENT rXR1Field;
        
        private RXR2CONTENT rXR2Field;
        
        private RXR3CONTENT rXR3Field;
        
        private RXR4CONTENT rXR4Field;
        
        private RXR5CONTENT rXR5Field;
        
        private RXR6CONTENT rXR6Field;
        
        private System.Xml.XmlElement anyField;
        
        [System.Xml.Serialization.XmlElementAttribute("RXR.1")]
        public RXR1CONTENT RXR1 {
            get {
                return this.rXR1Field;
            }
            set {
                this.rXR1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RXR.2")]
        public RXR2CONTENT RXR2 {
            get {
                return this.rXR2Field;
            }
            set {
                this.rXR2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RXR.3")]
        public RXR3CONTENT RXR3 {
            get {
                return this.rXR3Field;
            }
            set {
                this.rXR3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RXR.4")]
        public RXR4CONTENT RXR4 {
            get {
                return this.rXR4Field;
            }
            set {
                this.rXR4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RXR.5")]
        public RXR5CONTENT RXR5 {
            get {
                return this.rXR5Field;
            }
            set {
                this.rXR5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RXR.6")]
        public RXR6CONTENT RXR6 {
            get {
                return this.rXR6Field;
            }
            set {
                this.rXR6Field = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SAC.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class SACCONTENT {
        
        private SAC1CONTENT sAC1Field;
        
        private SAC2CONTENT sAC2Field;
        
        private SAC3CONTENT sAC3Field;
        
        private SAC4CONTENT sAC4Field;
        
        private SAC5CONTENT sAC5Field;
        
        private SAC6CONTENT sAC6Field;
        
        private SAC7CONTENT sAC7Field;
        
        private SAC8CONTENT sAC8Field;
        
        private SAC9CONTENT sAC9Field;
        
        private SAC10CONTENT sAC10Field;
        
        private SAC11CONTENT sAC11Field;
        
        private SAC12CONTENT sAC12Field;
        
        private SAC13CONTENT sAC13Field;
        
        private SAC14CONTENT sAC14Field;
        
        private SAC15CONTENT[] sAC15Field;
        
        private SAC16CONTENT sAC16Field;
        
        private SAC17CONTENT sAC17Field;
        
        private SAC18CONTENT sAC18Field;
        
        private SAC19CONTENT sAC19Field;
        
        private SAC20CONTENT sAC20Field;
        
        private SAC21CONTENT sAC21Field;
        
        private SAC22CONTENT sAC22Field;
        
        private SAC23CONTENT sAC23Field;
        
        private SAC24CONTENT sAC24Field;
        
        private SAC25CONTENT sAC25Field;
        
        private SAC26CONTENT sAC26Field;
        
        private SAC27CONTENT[] sAC27Field;
        
        private SAC28CONTENT sAC28Field;
        
        private SAC29CONTENT sAC29Field;
        
        private SAC30CONTENT sAC30Field;
        
        private SAC31CONTENT sAC31Field;
        
        private SAC32CONTENT sAC32Field;
        
        private SAC33CONTENT sAC33Field;
        
        private SAC34CONTENT sAC34Field;
        
        private SAC35CONTENT sAC35Field;
        
        private SAC36CONTENT sAC36Field;
        
        private SAC37CONTENT sAC37Field;
        
        private SAC38CONTENT sAC38Field;
        
        private SAC39CONTENT sAC39Field;
        
        private SAC40CONTENT[] sAC40Field;
        
        private SAC41CONTENT[] sAC41Field;
        
        private SAC42CONTENT sAC42Field;
        
        private SAC43CONTENT[] sAC43Field;
        
        private SAC44CONTENT[] sAC44Field;
        
        private System.Xml.XmlElement anyField;
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.1")]
        public SAC1CONTENT SAC1 {
            get {
                return this.sAC1Field;
            }
            set {
                this.sAC1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.2")]
        public SAC2CONTENT SAC2 {
            get {
                return this.sAC2Field;
            }
            set {
                this.sAC2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.3")]
        public SAC3CONTENT SAC3 {
            get {
                return this.sAC3Field;
            }
            set {
                this.sAC3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.4")]
        public SAC4CONTENT SAC4 {
            get {
                return this.sAC4Field;
            }
            set {
                this.sAC4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.5")]
        public SAC5CONTENT SAC5 {
            get {
                return this.sAC5Field;
            }
            set {
                this.sAC5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.6")]
        public SAC6CONTENT SAC6 {
            get {
                return this.sAC6Field;
            }
            set {
                this.sAC6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.7")]
        public SAC7CONTENT SAC7 {
            get {
                return this.sAC7Field;
            }
            set {
                this.sAC7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.8")]
        public SAC8CONTENT SAC8 {
            get {
                return this.sAC8Field;
            }
            set {
                this.sAC8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.9")]
        public SAC9CONTENT SAC9 {
            get {
                return this.sAC9Field;
            }
            set {
                this.sAC9Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.10")]
        public SAC10CONTENT SAC10 {
            get {
                return this.sAC10Field;
            }
            set {
                this.sAC10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.11")]
        public SAC11CONTENT SAC11 {
            get {
                return this.sAC11Field;
            }
            set {
                this.sAC11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.12")]
        public SAC12CONTENT SAC12 {
            get {
                return this.sAC12Field;
            }
            set {
                this.sAC12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.13")]
        public SAC13CONTENT SAC13 {
            get {
                return this.sAC13Field;
            }
            set {
                this.sAC13Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.14")]
        public SAC14CONTENT SAC14 {
            get {
                return this.sAC14Field;
            }
            set {
                this.sAC14Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.15")]
        public SAC15CONTENT[] SAC15 {
            get {
                return this.sAC15Field;
            }
            set {
                this.sAC15Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.16")]
        public SAC16CONTENT SAC16 {
            get {
                return this.sAC16Field;
            }
            set {
                this.sAC16Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.17")]
        public SAC17CONTENT SAC17 {
            get {
                return this.sAC17Field;
            }
            set {
                this.sAC17Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.18")]
        public SAC18CONTENT SAC18 {
            get {
                return this.sAC18Field;
            }
            set {
                this.sAC18Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.19")]
        public SAC19CONTENT SAC19 {
            get {
                return this.sAC19Field;
            }
            set {
                this.sAC19Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.20")]
        public SAC20CONTENT SAC20 {
            get {
                return this.sAC20Field;
            }
            set {
                this.sAC20Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.21")]
        public SAC21CONTENT SAC21 {
            get {
                return this.sAC21Field;
            }
            set {
                this.sAC21Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.22")]
        public SAC22CONTENT SAC22 {
            get {
                return this.sAC22Field;
            }
            set {
                this.sAC22Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.23")]
        public SAC23CONTENT SAC23 {
            get {
                return this.sAC23Field;
            }
            set {
                this.sAC23Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.24")]
        public SAC24CONTENT SAC24 {
            get {
                return this.sAC24Field;
            }
            set {
                this.sAC24Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.25")]
        public SAC25CONTENT SAC25 {
            get {
                return this.sAC25Field;
            }
            set {
                this.sAC25Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.26")]
        public SAC26CONTENT SAC26 {
            get {
                return this.sAC26Field;
            }
            set {
                this.sAC26Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.27")]
        public SAC27CONTENT[] SAC27 {
            get {
                return this.sAC27Field;
            }
            set {
                this.sAC27Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.28")]
        public SAC28CONTENT SAC28 {
            get {
                return this.sAC28Field;
            }
            set {
                this.sAC28Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.29")]
        public SAC29CONTENT SAC29 {
            get {
                return this.sAC29Field;
            }
            set {
                this.sAC29Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.30")]
        public SAC30CONTENT SAC30 {
            get {
                return this.sAC30Field;
            }
            set {
                this.sAC30Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.31")]
        public SAC31CONTENT SAC31 {
            get {
                return this.sAC31Field;
            }
            set {
                this.sAC31Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.32")]
        public SAC32CONTENT SAC32 {
            get {
                return this.sAC32Field;
            }
            set {
                this.sAC32Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.33")]
        public SAC33CONTENT SAC33 {
            get {
                return this.sAC33Field;
            }
            set {
                this.sAC33Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.34")]
        public SAC34CONTENT SAC34 {
            get {
                return this.sAC34Field;
            }
            set {
                this.sAC34Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.35")]
        public SAC35CONTENT SAC35 {
            get {
                return this.sAC35Field;
            }
            set {
                this.sAC35Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.36")]
        public SAC36CONTENT SAC36 {
            get {
                return this.sAC36Field;
            }
            set {
                this.sAC36Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.37")]
        public SAC37CONTENT SAC37 {
            get {
                return this.sAC37Field;
            }
            set {
                this.sAC37Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.38")]
        public SAC38CONTENT SAC38 {
            get {
                return this.sAC38Field;
            }
            set {
                this.sAC38Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.39")]
        public SAC39CONTENT SAC39 {
            get {
                return this.sAC39Field;
            }
            set {
                this.sAC39Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.40")]
        public SAC40CONTENT[] SAC40 {
            get {
                return this.sAC40Field;
            }
            set {
                this.sAC40Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.41")]
        public SAC41CONTENT[] SAC41 {
            get {
                return this.sAC41Field;
            }
            set {
                this.sAC41Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.42")]
        public SAC42CONTENT SAC42 {
            get {
                return this.sAC42Field;
            }
            set {
                this.sAC42Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.43")]
        public SAC43CONTENT[] SAC43 {
            get {
                return this.sAC43Field;
            }
            set {
                this.sAC43Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SAC.44")]
        public SAC44CONTENT[] SAC44 {
            get {
                return this.sAC44Field;
            }
            set {
                this.sAC44Field = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SAC.11.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class SAC11CONTENT : NA {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;

        public SAC11CONTENT() {
            this.itemField = EncodedStrings.Get(1207509265 ^ 1207646125);
            this.typeField = EncodedStrings.Get(1550010269 >> 1 ^ 775024516);
            this.longNameField = EncodedStrings.Get(-1434031125 >> 5 ^ -44685929);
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC11CONTENT))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    public class NA {
        
        private NA1CONTENT nA1Field;
        
        private NA2CONTENT nA2Field;
        
        private NA3CONTENT nA3Field;
        
        private NA4CONTENT nA4Field;
        
        [System.Xml.Serialization.XmlElementAttribute("NA.1")]
        public NA1CONTENT NA1 {
            get {
                return this.nA1Field;
            }
            set {
                this.nA1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NA.2")]
        public NA2CONTENT NA2 {
            get {
                return this.nA2Field;
            }
            set {
                this.nA2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NA.3")]
        public NA3CONTENT NA3 {
            get {
                return this.nA3Field;
            }
            set {
                this.nA3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NA.4")]
        public NA4CONTENT NA4 {
            get {
                return this.nA4Field;
            }
            set {
                this.nA4Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="NA.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class NA1CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;

        public NA1CONTENT() {
            this.typeField = EncodedStrings.Get(-2131518884 >> 5 ^ -66619358);
            this.longNameField = EncodedStrings.Get(1550010269 >> 1 ^ 775140668);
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="NA.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class NA2CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;

        public NA2CONTENT() {
            this.typeField = EncodedStrings.Get(~1642142103 ^ -1642200424);
            this.longNameField = EncodedStrings.Get(~2063075403 ^ -2063212362);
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="NA.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class NA3CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;

        public NA3CONTENT() {
            this.typeField = EncodedStrings.Get(unchecked(115471793 - 1249879829) ^ -1134384532);
            this.longNameField = EncodedStrings.Get(unchecked(-1804436813 - -329157722) ^ -1475145697);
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
