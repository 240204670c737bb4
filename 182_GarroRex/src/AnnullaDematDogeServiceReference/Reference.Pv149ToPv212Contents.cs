namespace GarroRex.AnnullaDematDogeServiceReference {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="PV2.12.CONTENT")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV212CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PV212CONTENT() {
            this.itemField = "2214";
            this.typeField = "nm";
            this.longNameField = "Goods returned vs patient care equip. (#)";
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="PV2.11.CONTENT")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV211CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PV211CONTENT() {
            this.itemField = "2211";
            this.typeField = "nm";
            this.longNameField = "Courtesy discount amount";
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="PV2.10.CONTENT")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV210CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PV210CONTENT() {
            this.itemField = "2210";
            this.typeField = "nm";
            this.longNameField = "MAC amount";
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="PV2.7.CONTENT")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV27CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public PV27CONTENT() {
            this.itemField = "2207";
            this.typeField = "IS";
            this.tableField = "";
            this.longNameField = "Replacement Indicator";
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="PV2.6.CONTENT")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV26CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PV26CONTENT() {
            this.itemField = "2206";
            this.typeField = "ST";
            this.longNameField = "Edit Version";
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="PV2.5.CONTENT")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV25CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PV25CONTENT() {
            this.itemField = "2205";
            this.typeField = "TS";
            this.longNameField = "Date Last Updated";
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="PV2.CONTENT")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV2CONTENT {
        
        private PV21CONTENT pV21Field;
        
        private PV22CONTENT pV22Field;
        
        private PV23CONTENT pV23Field;
        
        private PV24CONTENT pV24Field;
        
        private PV25CONTENT[] pV25Field;
        
        private PV26CONTENT pV26Field;
        
        private PV27CONTENT[] pV27Field;
        
        private PV28CONTENT pV28Field;
        
        private PV29CONTENT pV29Field;
        
        private PV210CONTENT pV210Field;
        
        private PV211CONTENT pV211Field;
        
        private PV212CONTENT pV212Field;
        
        private PV213CONTENT[] pV213Field;
        
        private PV214CONTENT pV214Field;
        
        private PV215CONTENT pV215Field;
        
        private PV216CONTENT pV216Field;
        
        private PV217CONTENT pV217Field;
        
        private PV218CONTENT pV218Field;
        
        private PV219CONTENT pV219Field;
        
        private PV220CONTENT pV220Field;
        
        private PV221CONTENT pV221Field;
        
        private PV222CONTENT pV222Field;
        
        private PV223CONTENT[] pV223Field;
        
        private PV224CONTENT pV224Field;
        
        private PV225CONTENT pV225Field;
        
        private PV226CONTENT pV226Field;
        
        private PV227CONTENT pV227Field;
        
        private PV228CONTENT pV228Field;
        
        private PV229CONTENT pV229Field;
        
        private PV230CONTENT pV230Field;
        
        private PV231CONTENT pV231Field;
        
        private PV232CONTENT pV232Field;
        
        private PV233CONTENT pV233Field;
        
        private PV234CONTENT pV234Field;
        
        private PV235CONTENT pV235Field;
        
        private PV236CONTENT pV236Field;
        
        private PV237CONTENT pV237Field;
        
        private PV238CONTENT pV238Field;
        
        private PV239CONTENT[] pV239Field;
        
        private PV240CONTENT pV240Field;
        
        private PV241CONTENT[] pV241Field;
        
        private PV242CONTENT pV242Field;
        
        private PV243CONTENT pV243Field;
        
        private PV244CONTENT pV244Field;
        
        private PV245CONTENT[] pV245Field;
        
        private PV246CONTENT pV246Field;
        
        private PV247CONTENT pV247Field;
        
        private PV248CONTENT pV248Field;
        
        private PV249CONTENT[] pV249Field;
        
        private System.Xml.XmlElement anyField;
        
        public PV2CONTENT() {
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.1")]
        public PV21CONTENT PV21 {
            get {
                return this.pV21Field;
            }
            set {
                this.pV21Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.2")]
        public PV22CONTENT PV22 {
            get {
                return this.pV22Field;
            }
            set {
                this.pV22Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.3")]
        public PV23CONTENT PV23 {
            get {
                return this.pV23Field;
            }
            set {
                this.pV23Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.4")]
        public PV24CONTENT PV24 {
            get {
                return this.pV24Field;
            }
            set {
                this.pV24Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.5")]
        public PV25CONTENT[] PV25 {
            get {
                return this.pV25Field;
            }
            set {
                this.pV25Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.6")]
        public PV26CONTENT PV26 {
            get {
                return this.pV26Field;
            }
            set {
                this.pV26Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.7")]
        public PV27CONTENT[] PV27 {
            get {
                return this.pV27Field;
            }
            set {
                this.pV27Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.8")]
        public PV28CONTENT PV28 {
            get {
                return this.pV28Field;
            }
            set {
                this.pV28Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.9")]
        public PV29CONTENT PV29 {
            get {
                return this.pV29Field;
            }
            set {
                this.pV29Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.10")]
        public PV210CONTENT PV210 {
            get {
                return this.pV210Field;
            }
            set {
                this.pV210Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.11")]
        public PV211CONTENT PV211 {
            get {
                return this.pV211Field;
            }
            set {
                this.pV211Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.12")]
        public PV212CONTENT PV212 {
            get {
                return this.pV212Field;
            }
            set {
                this.pV212Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.13")]
        public PV213CONTENT[] PV213 {
            get {
                return this.pV213Field;
            }
            set {
                this.pV213Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.14")]
        public PV214CONTENT PV214 {
            get {
                return this.pV214Field;
            }
            set {
                this.pV214Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.15")]
        public PV215CONTENT PV215 {
            get {
                return this.pV215Field;
            }
            set {
                this.pV215Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.16")]
        public PV216CONTENT PV216 {
            get {
                return this.pV216Field;
            }
            set {
                this.pV216Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.17")]
        public PV217CONTENT PV217 {
            get {
                return this.pV217Field;
            }
            set {
                this.pV217Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.18")]
        public PV218CONTENT PV218 {
            get {
                return this.pV218Field;
            }
            set {
                this.pV218Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.19")]
        public PV219CONTENT PV219 {
            get {
                return this.pV219Field;
            }
            set {
                this.pV219Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.20")]
        public PV220CONTENT PV220 {
            get {
                return this.pV220Field;
            }
            set {
                this.pV220Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.21")]
        public PV221CONTENT PV221 {
            get {
                return this.pV221Field;
            }
            set {
                this.pV221Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.22")]
        public PV222CONTENT PV222 {
            get {
                return this.pV222Field;
            }
            set {
                this.pV222Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.23")]
        public PV223CONTENT[] PV223 {
            get {
                return this.pV223Field;
            }
            set {
                this.pV223Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.24")]
        public PV224CONTENT PV224 {
            get {
                return this.pV224Field;
            }
            set {
                this.pV224Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.25")]
        public PV225CONTENT PV225 {
            get {
                return this.pV225Field;
            }
            set {
                this.pV225Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.26")]
        public PV226CONTENT PV226 {
            get {
                return this.pV226Field;
            }
            set {
                this.pV226Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.27")]
        public PV227CONTENT PV227 {
            get {
                return this.pV227Field;
            }
            set {
                this.pV227Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.28")]
        public PV228CONTENT PV228 {
            get {
                return this.pV228Field;
            }
            set {
                this.pV228Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.29")]
        public PV229CONTENT PV229 {
            get {
                return this.pV229Field;
            }
            set {
                this.pV229Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.30")]
        public PV230CONTENT PV230 {
            get {
                return this.pV230Field;
            }
            set {
                this.pV230Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.31")]
        public PV231CONTENT PV231 {
            get {
                return this.pV231Field;
            }
            set {
                this.pV231Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.32")]
        public PV232CONTENT PV232 {
            get {
                return this.pV232Field;
            }
            set {
                this.pV232Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.33")]
        public PV233CONTENT PV233 {
            get {
                return this.pV233Field;
            }
            set {
                this.pV233Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.34")]
        public PV234CONTENT PV234 {
            get {
                return this.pV234Field;
            }
            set {
                this.pV234Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.35")]
        public PV235CONTENT PV235 {
            get {
                return this.pV235Field;
            }
            set {
                this.pV235Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.36")]
        public PV236CONTENT PV236 {
            get {
                return this.pV236Field;
            }
            set {
                this.pV236Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.37")]
        public PV237CONTENT PV237 {
            get {
                return this.pV237Field;
            }
            set {
                this.pV237Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.38")]
        public PV238CONTENT PV238 {
            get {
                return this.pV238Field;
            }
            set {
                this.pV238Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.39")]
        public PV239CONTENT[] PV239 {
            get {
                return this.pV239Field;
            }
            set {
                this.pV239Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.40")]
        public PV240CONTENT PV240 {
            get {
                return this.pV240Field;
            }
            set {
                this.pV240Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.41")]
        public PV241CONTENT[] PV241 {
            get {
                return this.pV241Field;
            }
            set {
                this.pV241Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.42")]
        public PV242CONTENT PV242 {
            get {
                return this.pV242Field;
            }
            set {
                this.pV242Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.43")]
        public PV243CONTENT PV243 {
            get {
                return this.pV243Field;
            }
            set {
                this.pV243Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.44")]
        public PV244CONTENT PV244 {
            get {
                return this.pV244Field;
            }
            set {
                this.pV244Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.45")]
        public PV245CONTENT[] PV245 {
            get {
                return this.pV245Field;
            }
            set {
                this.pV245Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.46")]
        public PV246CONTENT PV246 {
            get {
                return this.pV246Field;
            }
            set {
                this.pV246Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.47")]
        public PV247CONTENT PV247 {
            get {
                return this.pV247Field;
            }
            set {
                this.pV247Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.48")]
        public PV248CONTENT PV248 {
            get {
                return this.pV248Field;
            }
            set {
                this.pV248Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PV2.49")]
        public PV249CONTENT[] PV249 {
            get {
                return this.pV249Field;
            }
            set {
                this.pV249Field = value;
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="PV1.51.CONTENT")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV151CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public PV151CONTENT() {
            this.itemField = "151";
            this.typeField = "IS";
            this.tableField = "Y/N";
            this.longNameField = "Pre-Admit Testing Indicator";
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="PV1.49.CONTENT")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV149CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PV149CONTENT() {
            this.itemField = "149";
            this.typeField = "ST";
            this.longNameField = "Current Patient Balance";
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
}
