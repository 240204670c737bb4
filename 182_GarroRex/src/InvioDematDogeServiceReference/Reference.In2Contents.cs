namespace GarroRex.InvioDematDogeServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class IN2CONTENT {
        
        private IN21CONTENT[] iN21Field;
        
        private IN22CONTENT iN22Field;
        
        private IN23CONTENT[] iN23Field;
        
        private IN24CONTENT iN24Field;
        
        private IN25CONTENT[] iN25Field;
        
        private IN26CONTENT iN26Field;
        
        private IN27CONTENT[] iN27Field;
        
        private IN28CONTENT iN28Field;
        
        private IN29CONTENT[] iN29Field;
        
        private IN210CONTENT iN210Field;
        
        private IN211CONTENT iN211Field;
        
        private IN212CONTENT iN212Field;
        
        private IN213CONTENT iN213Field;
        
        private IN214CONTENT iN214Field;
        
        private IN215CONTENT iN215Field;
        
        private IN216CONTENT iN216Field;
        
        private IN217CONTENT iN217Field;
        
        private IN218CONTENT iN218Field;
        
        private IN219CONTENT iN219Field;
        
        private IN220CONTENT iN220Field;
        
        private IN221CONTENT iN221Field;
        
        private IN222CONTENT[] iN222Field;
        
        private IN223CONTENT iN223Field;
        
        private IN224CONTENT[] iN224Field;
        
        private IN225CONTENT[] iN225Field;
        
        private IN226CONTENT[] iN226Field;
        
        private IN227CONTENT iN227Field;
        
        private IN228CONTENT[] iN228Field;
        
        private IN229CONTENT[] iN229Field;
        
        private IN230CONTENT iN230Field;
        
        private IN231CONTENT iN231Field;
        
        private IN232CONTENT[] iN232Field;
        
        private IN233CONTENT[] iN233Field;
        
        private IN234CONTENT iN234Field;
        
        private IN235CONTENT iN235Field;
        
        private IN236CONTENT iN236Field;
        
        private IN237CONTENT iN237Field;
        
        private IN238CONTENT iN238Field;
        
        private IN239CONTENT iN239Field;
        
        private IN240CONTENT[] iN240Field;
        
        private IN241CONTENT iN241Field;
        
        private IN242CONTENT[] iN242Field;
        
        private IN243CONTENT[] iN243Field;
        
        private IN244CONTENT iN244Field;
        
        private IN245CONTENT iN245Field;
        
        private IN246CONTENT iN246Field;
        
        private IN247CONTENT iN247Field;
        
        private IN248CONTENT iN248Field;
        
        private IN249CONTENT[] iN249Field;
        
        private IN250CONTENT[] iN250Field;
        
        private IN251CONTENT iN251Field;
        
        private IN252CONTENT[] iN252Field;
        
        private IN253CONTENT[] iN253Field;
        
        private IN254CONTENT[] iN254Field;
        
        private IN255CONTENT iN255Field;
        
        private IN256CONTENT[] iN256Field;
        
        private IN257CONTENT iN257Field;
        
        private IN258CONTENT iN258Field;
        
        private IN259CONTENT iN259Field;
        
        private IN260CONTENT iN260Field;
        
        private IN261CONTENT iN261Field;
        
        private IN262CONTENT iN262Field;
        
        private IN263CONTENT[] iN263Field;
        
        private IN264CONTENT[] iN264Field;
        
        private IN265CONTENT iN265Field;
        
        private IN266CONTENT iN266Field;
        
        private IN267CONTENT iN267Field;
        
        private IN268CONTENT iN268Field;
        
        private IN269CONTENT[] iN269Field;
        
        private IN270CONTENT[] iN270Field;
        
        private IN271CONTENT[] iN271Field;
        
        private IN272CONTENT iN272Field;
        
        private System.Xml.XmlElement anyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.1")]
        public IN21CONTENT[] IN21 {
            get {
                return this.iN21Field;
            }
            set {
                this.iN21Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.2")]
        public IN22CONTENT IN22 {
            get {
                return this.iN22Field;
            }
            set {
                this.iN22Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.3")]
        public IN23CONTENT[] IN23 {
            get {
                return this.iN23Field;
            }
            set {
                this.iN23Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.4")]
        public IN24CONTENT IN24 {
            get {
                return this.iN24Field;
            }
            set {
                this.iN24Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.5")]
        public IN25CONTENT[] IN25 {
            get {
                return this.iN25Field;
            }
            set {
                this.iN25Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.6")]
        public IN26CONTENT IN26 {
            get {
                return this.iN26Field;
            }
            set {
                this.iN26Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.7")]
        public IN27CONTENT[] IN27 {
            get {
                return this.iN27Field;
            }
            set {
                this.iN27Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.8")]
        public IN28CONTENT IN28 {
            get {
                return this.iN28Field;
            }
            set {
                this.iN28Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.9")]
        public IN29CONTENT[] IN29 {
            get {
                return this.iN29Field;
            }
            set {
                this.iN29Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.10")]
        public IN210CONTENT IN210 {
            get {
                return this.iN210Field;
            }
            set {
                this.iN210Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.11")]
        public IN211CONTENT IN211 {
            get {
                return this.iN211Field;
            }
            set {
                this.iN211Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.12")]
        public IN212CONTENT IN212 {
            get {
                return this.iN212Field;
            }
            set {
                this.iN212Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.13")]
        public IN213CONTENT IN213 {
            get {
                return this.iN213Field;
            }
            set {
                this.iN213Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.14")]
        public IN214CONTENT IN214 {
            get {
                return this.iN214Field;
            }
            set {
                this.iN214Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.15")]
        public IN215CONTENT IN215 {
            get {
                return this.iN215Field;
            }
            set {
                this.iN215Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.16")]
        public IN216CONTENT IN216 {
            get {
                return this.iN216Field;
            }
            set {
                this.iN216Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.17")]
        public IN217CONTENT IN217 {
            get {
                return this.iN217Field;
            }
            set {
                this.iN217Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.18")]
        public IN218CONTENT IN218 {
            get {
                return this.iN218Field;
            }
            set {
                this.iN218Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.19")]
        public IN219CONTENT IN219 {
            get {
                return this.iN219Field;
            }
            set {
                this.iN219Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.20")]
        public IN220CONTENT IN220 {
            get {
                return this.iN220Field;
            }
            set {
                this.iN220Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.21")]
        public IN221CONTENT IN221 {
            get {
                return this.iN221Field;
            }
            set {
                this.iN221Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.22")]
        public IN222CONTENT[] IN222 {
            get {
                return this.iN222Field;
            }
            set {
                this.iN222Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.23")]
        public IN223CONTENT IN223 {
            get {
                return this.iN223Field;
            }
            set {
                this.iN223Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.24")]
        public IN224CONTENT[] IN224 {
            get {
                return this.iN224Field;
            }
            set {
                this.iN224Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.25")]
        public IN225CONTENT[] IN225 {
            get {
                return this.iN225Field;
            }
            set {
                this.iN225Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.26")]
        public IN226CONTENT[] IN226 {
            get {
                return this.iN226Field;
            }
            set {
                this.iN226Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.27")]
        public IN227CONTENT IN227 {
            get {
                return this.iN227Field;
            }
            set {
                this.iN227Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.28")]
        public IN228CONTENT[] IN228 {
            get {
                return this.iN228Field;
            }
            set {
                this.iN228Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.29")]
        public IN229CONTENT[] IN229 {
            get {
                return this.iN229Field;
            }
            set {
                this.iN229Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.30")]
        public IN230CONTENT IN230 {
            get {
                return this.iN230Field;
            }
            set {
                this.iN230Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.31")]
        public IN231CONTENT IN231 {
            get {
                return this.iN231Field;
            }
            set {
                this.iN231Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.32")]
        public IN232CONTENT[] IN232 {
            get {
                return this.iN232Field;
            }
            set {
                this.iN232Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.33")]
        public IN233CONTENT[] IN233 {
            get {
                return this.iN233Field;
            }
            set {
                this.iN233Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.34")]
        public IN234CONTENT IN234 {
            get {
                return this.iN234Field;
            }
            set {
                this.iN234Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.35")]
        public IN235CONTENT IN235 {
            get {
                return this.iN235Field;
            }
            set {
                this.iN235Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.36")]
        public IN236CONTENT IN236 {
            get {
                return this.iN236Field;
            }
            set {
                this.iN236Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.37")]
        public IN237CONTENT IN237 {
            get {
                return this.iN237Field;
            }
            set {
                this.iN237Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.38")]
        public IN238CONTENT IN238 {
            get {
                return this.iN238Field;
            }
            set {
                this.iN238Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.39")]
        public IN239CONTENT IN239 {
            get {
                return this.iN239Field;
            }
            set {
                this.iN239Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.40")]
        public IN240CONTENT[] IN240 {
            get {
                return this.iN240Field;
            }
            set {
                this.iN240Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.41")]
        public IN241CONTENT IN241 {
            get {
                return this.iN241Field;
            }
            set {
                this.iN241Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.42")]
        public IN242CONTENT[] IN242 {
            get {
                return this.iN242Field;
            }
            set {
                this.iN242Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.43")]
        public IN243CONTENT[] IN243 {
            get {
                return this.iN243Field;
            }
            set {
                this.iN243Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.44")]
        public IN244CONTENT IN244 {
            get {
                return this.iN244Field;
            }
            set {
                this.iN244Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.45")]
        public IN245CONTENT IN245 {
            get {
                return this.iN245Field;
            }
            set {
                this.iN245Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.46")]
        public IN246CONTENT IN246 {
            get {
                return this.iN246Field;
            }
            set {
                this.iN246Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.47")]
        public IN247CONTENT IN247 {
            get {
                return this.iN247Field;
            }
            set {
                this.iN247Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.48")]
        public IN248CONTENT IN248 {
            get {
                return this.iN248Field;
            }
            set {
                this.iN248Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.49")]
        public IN249CONTENT[] IN249 {
            get {
                return this.iN249Field;
            }
            set {
                this.iN249Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.50")]
        public IN250CONTENT[] IN250 {
            get {
                return this.iN250Field;
            }
            set {
                this.iN250Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.51")]
        public IN251CONTENT IN251 {
            get {
                return this.iN251Field;
            }
            set {
                this.iN251Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.52")]
        public IN252CONTENT[] IN252 {
            get {
                return this.iN252Field;
            }
            set {
                this.iN252Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.53")]
        public IN253CONTENT[] IN253 {
            get {
                return this.iN253Field;
            }
            set {
                this.iN253Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.54")]
        public IN254CONTENT[] IN254 {
            get {
                return this.iN254Field;
            }
            set {
                this.iN254Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.55")]
        public IN255CONTENT IN255 {
            get {
                return this.iN255Field;
            }
            set {
                this.iN255Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.56")]
        public IN256CONTENT[] IN256 {
            get {
                return this.iN256Field;
            }
            set {
                this.iN256Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.57")]
        public IN257CONTENT IN257 {
            get {
                return this.iN257Field;
            }
            set {
                this.iN257Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.58")]
        public IN258CONTENT IN258 {
            get {
                return this.iN258Field;
            }
            set {
                this.iN258Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.59")]
        public IN259CONTENT IN259 {
            get {
                return this.iN259Field;
            }
            set {
                this.iN259Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.60")]
        public IN260CONTENT IN260 {
            get {
                return this.iN260Field;
            }
            set {
                this.iN260Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.61")]
        public IN261CONTENT IN261 {
            get {
                return this.iN261Field;
            }
            set {
                this.iN261Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.62")]
        public IN262CONTENT IN262 {
            get {
                return this.iN262Field;
            }
            set {
                this.iN262Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.63")]
        public IN263CONTENT[] IN263 {
            get {
                return this.iN263Field;
            }
            set {
                this.iN263Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.64")]
        public IN264CONTENT[] IN264 {
            get {
                return this.iN264Field;
            }
            set {
                this.iN264Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.65")]
        public IN265CONTENT IN265 {
            get {
                return this.iN265Field;
            }
            set {
                this.iN265Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.66")]
        public IN266CONTENT IN266 {
            get {
                return this.iN266Field;
            }
            set {
                this.iN266Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.67")]
        public IN267CONTENT IN267 {
            get {
                return this.iN267Field;
            }
            set {
                this.iN267Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.68")]
        public IN268CONTENT IN268 {
            get {
                return this.iN268Field;
            }
            set {
                this.iN268Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.69")]
        public IN269CONTENT[] IN269 {
            get {
                return this.iN269Field;
            }
            set {
                this.iN269Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.70")]
        public IN270CONTENT[] IN270 {
            get {
                return this.iN270Field;
            }
            set {
                this.iN270Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.71")]
        public IN271CONTENT[] IN271 {
            get {
                return this.iN271Field;
            }
            set {
                this.iN271Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IN2.72")]
        public IN272CONTENT IN272 {
            get {
                return this.iN272Field;
            }
            set {
                this.iN272Field = value;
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class IN22CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public IN22CONTENT() {
            this.itemField = "IN2.2";
            this.typeField = "NM";
            this.longNameField = "Relationship to Subscriber";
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.4.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class IN24CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public IN24CONTENT() {
            this.itemField = "IN2.4";
            this.typeField = "CE";
            this.longNameField = "Employment Status";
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.5.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class IN25CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public IN25CONTENT() {
            this.itemField = "IN2.5";
            this.typeField = "CE";
            this.tableField = "0002";
            this.longNameField = "Administrative Sex";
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.6.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class IN26CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public IN26CONTENT() {
            this.itemField = "IN2.6";
            this.typeField = "NM";
            this.longNameField = "Organization Name";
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.8.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class IN28CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public IN28CONTENT() {
            this.itemField = "IN2.8";
            this.typeField = "DT";
            this.longNameField = "Insured\'s Date of Birth";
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
}
