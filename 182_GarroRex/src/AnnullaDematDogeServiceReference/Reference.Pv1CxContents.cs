#pragma warning disable 1591

namespace GarroRex.AnnullaDematDogeServiceReference {
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PV1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV1CONTENT {
        
        private PV11CONTENT pV11Field;
        
        private PV12CONTENT pV12Field;
        
        private PV13CONTENT pV13Field;
        
        private PV14CONTENT pV14Field;
        
        private PV15CONTENT pV15Field;
        
        private PV16CONTENT pV16Field;
        
        private PV17CONTENT[] pV17Field;
        
        private PV18CONTENT[] pV18Field;
        
        private PV19CONTENT[] pV19Field;
        
        private PV110CONTENT pV110Field;
        
        private PV111CONTENT pV111Field;
        
        private PV112CONTENT pV112Field;
        
        private PV113CONTENT pV113Field;
        
        private PV114CONTENT pV114Field;
        
        private PV115CONTENT[] pV115Field;
        
        private PV116CONTENT pV116Field;
        
        private PV117CONTENT[] pV117Field;
        
        private PV118CONTENT pV118Field;
        
        private PV119CONTENT pV119Field;
        
        private PV120CONTENT[] pV120Field;
        
        private PV121CONTENT pV121Field;
        
        private PV122CONTENT pV122Field;
        
        private PV123CONTENT pV123Field;
        
        private PV124CONTENT[] pV124Field;
        
        private PV125CONTENT[] pV125Field;
        
        private PV126CONTENT[] pV126Field;
        
        private PV127CONTENT[] pV127Field;
        
        private PV128CONTENT pV128Field;
        
        private PV129CONTENT pV129Field;
        
        private PV130CONTENT pV130Field;
        
        private PV131CONTENT pV131Field;
        
        private PV132CONTENT pV132Field;
        
        private PV133CONTENT pV133Field;
        
        private PV134CONTENT pV134Field;
        
        private PV135CONTENT pV135Field;
        
        private PV136CONTENT pV136Field;
        
        private PV137CONTENT pV137Field;
        
        private PV138CONTENT pV138Field;
        
        private PV139CONTENT pV139Field;
        
        private PV140CONTENT pV140Field;
        
        private PV141CONTENT pV141Field;
        
        private PV142CONTENT pV142Field;
        
        private PV143CONTENT pV143Field;
        
        private PV144CONTENT pV144Field;
        
        private PV145CONTENT[] pV145Field;
        
        private PV146CONTENT pV146Field;
        
        private PV147CONTENT pV147Field;
        
        private PV148CONTENT pV148Field;
        
        private PV149CONTENT pV149Field;
        
        private PV150CONTENT pV150Field;
        
        private PV151CONTENT pV151Field;
        
        private PV152CONTENT[] pV152Field;
        
        private System.Xml.XmlElement anyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.1")]
        public PV11CONTENT PV11 {
            get {
                return this.pV11Field;
            }
            set {
                this.pV11Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.2")]
        public PV12CONTENT PV12 {
            get {
                return this.pV12Field;
            }
            set {
                this.pV12Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.3")]
        public PV13CONTENT PV13 {
            get {
                return this.pV13Field;
            }
            set {
                this.pV13Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.4")]
        public PV14CONTENT PV14 {
            get {
                return this.pV14Field;
            }
            set {
                this.pV14Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.5")]
        public PV15CONTENT PV15 {
            get {
                return this.pV15Field;
            }
            set {
                this.pV15Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.6")]
        public PV16CONTENT PV16 {
            get {
                return this.pV16Field;
            }
            set {
                this.pV16Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.7")]
        public PV17CONTENT[] PV17 {
            get {
                return this.pV17Field;
            }
            set {
                this.pV17Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.8")]
        public PV18CONTENT[] PV18 {
            get {
                return this.pV18Field;
            }
            set {
                this.pV18Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.9")]
        public PV19CONTENT[] PV19 {
            get {
                return this.pV19Field;
            }
            set {
                this.pV19Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.10")]
        public PV110CONTENT PV110 {
            get {
                return this.pV110Field;
            }
            set {
                this.pV110Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.11")]
        public PV111CONTENT PV111 {
            get {
                return this.pV111Field;
            }
            set {
                this.pV111Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.12")]
        public PV112CONTENT PV112 {
            get {
                return this.pV112Field;
            }
            set {
                this.pV112Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.13")]
        public PV113CONTENT PV113 {
            get {
                return this.pV113Field;
            }
            set {
                this.pV113Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.14")]
        public PV114CONTENT PV114 {
            get {
                return this.pV114Field;
            }
            set {
                this.pV114Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.15")]
        public PV115CONTENT[] PV115 {
            get {
                return this.pV115Field;
            }
            set {
                this.pV115Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.16")]
        public PV116CONTENT PV116 {
            get {
                return this.pV116Field;
            }
            set {
                this.pV116Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.17")]
        public PV117CONTENT[] PV117 {
            get {
                return this.pV117Field;
            }
            set {
                this.pV117Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.18")]
        public PV118CONTENT PV118 {
            get {
                return this.pV118Field;
            }
            set {
                this.pV118Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.19")]
        public PV119CONTENT PV119 {
            get {
                return this.pV119Field;
            }
            set {
                this.pV119Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.20")]
        public PV120CONTENT[] PV120 {
            get {
                return this.pV120Field;
            }
            set {
                this.pV120Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.21")]
        public PV121CONTENT PV121 {
            get {
                return this.pV121Field;
            }
            set {
                this.pV121Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.22")]
        public PV122CONTENT PV122 {
            get {
                return this.pV122Field;
            }
            set {
                this.pV122Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.23")]
        public PV123CONTENT PV123 {
            get {
                return this.pV123Field;
            }
            set {
                this.pV123Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.24")]
        public PV124CONTENT[] PV124 {
            get {
                return this.pV124Field;
            }
            set {
                this.pV124Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.25")]
        public PV125CONTENT[] PV125 {
            get {
                return this.pV125Field;
            }
            set {
                this.pV125Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.26")]
        public PV126CONTENT[] PV126 {
            get {
                return this.pV126Field;
            }
            set {
                this.pV126Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.27")]
        public PV127CONTENT[] PV127 {
            get {
                return this.pV127Field;
            }
            set {
                this.pV127Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.28")]
        public PV128CONTENT PV128 {
            get {
                return this.pV128Field;
            }
            set {
                this.pV128Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.29")]
        public PV129CONTENT PV129 {
            get {
                return this.pV129Field;
            }
            set {
                this.pV129Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.30")]
        public PV130CONTENT PV130 {
            get {
                return this.pV130Field;
            }
            set {
                this.pV130Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.31")]
        public PV131CONTENT PV131 {
            get {
                return this.pV131Field;
            }
            set {
                this.pV131Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.32")]
        public PV132CONTENT PV132 {
            get {
                return this.pV132Field;
            }
            set {
                this.pV132Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.33")]
        public PV133CONTENT PV133 {
            get {
                return this.pV133Field;
            }
            set {
                this.pV133Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.34")]
        public PV134CONTENT PV134 {
            get {
                return this.pV134Field;
            }
            set {
                this.pV134Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.35")]
        public PV135CONTENT PV135 {
            get {
                return this.pV135Field;
            }
            set {
                this.pV135Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.36")]
        public PV136CONTENT PV136 {
            get {
                return this.pV136Field;
            }
            set {
                this.pV136Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.37")]
        public PV137CONTENT PV137 {
            get {
                return this.pV137Field;
            }
            set {
                this.pV137Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.38")]
        public PV138CONTENT PV138 {
            get {
                return this.pV138Field;
            }
            set {
                this.pV138Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.39")]
        public PV139CONTENT PV139 {
            get {
                return this.pV139Field;
            }
            set {
                this.pV139Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.40")]
        public PV140CONTENT PV140 {
            get {
                return this.pV140Field;
            }
            set {
                this.pV140Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.41")]
        public PV141CONTENT PV141 {
            get {
                return this.pV141Field;
            }
            set {
                this.pV141Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.42")]
        public PV142CONTENT PV142 {
            get {
                return this.pV142Field;
            }
            set {
                this.pV142Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.43")]
        public PV143CONTENT PV143 {
            get {
                return this.pV143Field;
            }
            set {
                this.pV143Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.44")]
        public PV144CONTENT PV144 {
            get {
                return this.pV144Field;
            }
            set {
                this.pV144Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.45")]
        public PV145CONTENT[] PV145 {
            get {
                return this.pV145Field;
            }
            set {
                this.pV145Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.46")]
        public PV146CONTENT PV146 {
            get {
                return this.pV146Field;
            }
            set {
                this.pV146Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.47")]
        public PV147CONTENT PV147 {
            get {
                return this.pV147Field;
            }
            set {
                this.pV147Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.48")]
        public PV148CONTENT PV148 {
            get {
                return this.pV148Field;
            }
            set {
                this.pV148Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.49")]
        public PV149CONTENT PV149 {
            get {
                return this.pV149Field;
            }
            set {
                this.pV149Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.50")]
        public PV150CONTENT PV150 {
            get {
                return this.pV150Field;
            }
            set {
                this.pV150Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.51")]
        public PV151CONTENT PV151 {
            get {
                return this.pV151Field;
            }
            set {
                this.pV151Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PV1.52")]
        public PV152CONTENT[] PV152 {
            get {
                return this.pV152Field;
            }
            set {
                this.pV152Field = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PV1.5.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV15CONTENT : CX {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public PV15CONTENT() {
            this.itemField = "1";
            this.typeField = "SI";
            this.longNameField = "Set ID";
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN21CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORG5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NK112CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN225CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID21CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN110CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PD110CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN149CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MRG1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GT119CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GT129CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FT130CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GT12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN32CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDM11CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DB13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(STF2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN261CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN226CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV150CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NK133CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV119CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BLG3CONTENT))]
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CX.1")]
        public CX1CONTENT CX1 {
            get {
                return this.cX1Field;
            }
            set {
                this.cX1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CX.2")]
        public CX2CONTENT CX2 {
            get {
                return this.cX2Field;
            }
            set {
                this.cX2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CX.3")]
        public CX3CONTENT CX3 {
            get {
                return this.cX3Field;
            }
            set {
                this.cX3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CX.4")]
        public CX4CONTENT CX4 {
            get {
                return this.cX4Field;
            }
            set {
                this.cX4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CX.5")]
        public CX5CONTENT CX5 {
            get {
                return this.cX5Field;
            }
            set {
                this.cX5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CX.6")]
        public CX6CONTENT CX6 {
            get {
                return this.cX6Field;
            }
            set {
                this.cX6Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CX.7")]
        public CX7CONTENT CX7 {
            get {
                return this.cX7Field;
            }
            set {
                this.cX7Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CX.8")]
        public CX8CONTENT CX8 {
            get {
                return this.cX8Field;
            }
            set {
                this.cX8Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CX.9")]
        public CX9CONTENT CX9 {
            get {
                return this.cX9Field;
            }
            set {
                this.cX9Field = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CX.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CX1CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public CX1CONTENT() {
            this.typeField = "ST";
            this.longNameField = "Id Number";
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CX.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CX2CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public CX2CONTENT() {
            this.typeField = "ST";
            this.longNameField = "Check Digit";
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CX.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CX.5.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CX5CONTENT {
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public CX5CONTENT() {
            this.typeField = "ID";
            this.tableField = "0203";
            this.longNameField = "Identifier Type Code";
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
}

#pragma warning restore 1591
