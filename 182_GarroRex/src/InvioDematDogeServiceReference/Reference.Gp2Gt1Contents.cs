namespace GarroRex.InvioDematDogeServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="GP2.9.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class GP29CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="GP2.10.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class GP210CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="GP2.12.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class GP212CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="GP2.14.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class GP214CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="GT1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class GT1CONTENT {
        
        private GT11CONTENT gT11Field;
        
        private GT12CONTENT[] gT12Field;
        
        private GT13CONTENT[] gT13Field;
        
        private GT14CONTENT[] gT14Field;
        
        private GT15CONTENT[] gT15Field;
        
        private GT16CONTENT[] gT16Field;
        
        private GT17CONTENT[] gT17Field;
        
        private GT18CONTENT gT18Field;
        
        private GT19CONTENT gT19Field;
        
        private GT110CONTENT gT110Field;
        
        private GT111CONTENT gT111Field;
        
        private GT112CONTENT gT112Field;
        
        private GT113CONTENT gT113Field;
        
        private GT114CONTENT gT114Field;
        
        private GT115CONTENT gT115Field;
        
        private GT116CONTENT[] gT116Field;
        
        private GT117CONTENT[] gT117Field;
        
        private GT118CONTENT[] gT118Field;
        
        private GT119CONTENT[] gT119Field;
        
        private GT120CONTENT gT120Field;
        
        private GT121CONTENT[] gT121Field;
        
        private GT122CONTENT gT122Field;
        
        private GT123CONTENT gT123Field;
        
        private GT124CONTENT gT124Field;
        
        private GT125CONTENT gT125Field;
        
        private GT126CONTENT gT126Field;
        
        private GT127CONTENT gT127Field;
        
        private GT128CONTENT gT128Field;
        
        private GT129CONTENT[] gT129Field;
        
        private GT130CONTENT gT130Field;
        
        private GT131CONTENT gT131Field;
        
        private GT132CONTENT gT132Field;
        
        private GT133CONTENT gT133Field;
        
        private GT134CONTENT[] gT134Field;
        
        private GT135CONTENT[] gT135Field;
        
        private GT136CONTENT gT136Field;
        
        private GT137CONTENT gT137Field;
        
        private GT138CONTENT gT138Field;
        
        private GT139CONTENT gT139Field;
        
        private GT140CONTENT gT140Field;
        
        private GT141CONTENT gT141Field;
        
        private GT142CONTENT[] gT142Field;
        
        private GT143CONTENT gT143Field;
        
        private GT144CONTENT[] gT144Field;
        
        private GT145CONTENT[] gT145Field;
        
        private GT146CONTENT[] gT146Field;
        
        private GT147CONTENT gT147Field;
        
        private GT148CONTENT gT148Field;
        
        private GT149CONTENT gT149Field;
        
        private GT150CONTENT gT150Field;
        
        private GT151CONTENT[] gT151Field;
        
        private GT152CONTENT gT152Field;
        
        private GT153CONTENT gT153Field;
        
        private GT154CONTENT gT154Field;
        
        private GT155CONTENT[] gT155Field;
        
        private GT156CONTENT gT156Field;
        
        private GT157CONTENT gT157Field;

        private System.Xml.XmlElement anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.1")]
        public GT11CONTENT GT11 {
            get {
                return this.gT11Field;
            }
            set {
                this.gT11Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.2")]
        public GT12CONTENT[] GT12 {
            get {
                return this.gT12Field;
            }
            set {
                this.gT12Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.3")]
        public GT13CONTENT[] GT13 {
            get {
                return this.gT13Field;
            }
            set {
                this.gT13Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.4")]
        public GT14CONTENT[] GT14 {
            get {
                return this.gT14Field;
            }
            set {
                this.gT14Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.5")]
        public GT15CONTENT[] GT15 {
            get {
                return this.gT15Field;
            }
            set {
                this.gT15Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.6")]
        public GT16CONTENT[] GT16 {
            get {
                return this.gT16Field;
            }
            set {
                this.gT16Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.7")]
        public GT17CONTENT[] GT17 {
            get {
                return this.gT17Field;
            }
            set {
                this.gT17Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.8")]
        public GT18CONTENT GT18 {
            get {
                return this.gT18Field;
            }
            set {
                this.gT18Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.9")]
        public GT19CONTENT GT19 {
            get {
                return this.gT19Field;
            }
            set {
                this.gT19Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.10")]
        public GT110CONTENT GT110 {
            get {
                return this.gT110Field;
            }
            set {
                this.gT110Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.11")]
        public GT111CONTENT GT111 {
            get {
                return this.gT111Field;
            }
            set {
                this.gT111Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.12")]
        public GT112CONTENT GT112 {
            get {
                return this.gT112Field;
            }
            set {
                this.gT112Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.13")]
        public GT113CONTENT GT113 {
            get {
                return this.gT113Field;
            }
            set {
                this.gT113Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.14")]
        public GT114CONTENT GT114 {
            get {
                return this.gT114Field;
            }
            set {
                this.gT114Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.15")]
        public GT115CONTENT GT115 {
            get {
                return this.gT115Field;
            }
            set {
                this.gT115Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.16")]
        public GT116CONTENT[] GT116 {
            get {
                return this.gT116Field;
            }
            set {
                this.gT116Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.17")]
        public GT117CONTENT[] GT117 {
            get {
                return this.gT117Field;
            }
            set {
                this.gT117Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.18")]
        public GT118CONTENT[] GT118 {
            get {
                return this.gT118Field;
            }
            set {
                this.gT118Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.19")]
        public GT119CONTENT[] GT119 {
            get {
                return this.gT119Field;
            }
            set {
                this.gT119Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.20")]
        public GT120CONTENT GT120 {
            get {
                return this.gT120Field;
            }
            set {
                this.gT120Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.21")]
        public GT121CONTENT[] GT121 {
            get {
                return this.gT121Field;
            }
            set {
                this.gT121Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.22")]
        public GT122CONTENT GT122 {
            get {
                return this.gT122Field;
            }
            set {
                this.gT122Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.23")]
        public GT123CONTENT GT123 {
            get {
                return this.gT123Field;
            }
            set {
                this.gT123Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.24")]
        public GT124CONTENT GT124 {
            get {
                return this.gT124Field;
            }
            set {
                this.gT124Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.25")]
        public GT125CONTENT GT125 {
            get {
                return this.gT125Field;
            }
            set {
                this.gT125Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.26")]
        public GT126CONTENT GT126 {
            get {
                return this.gT126Field;
            }
            set {
                this.gT126Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.27")]
        public GT127CONTENT GT127 {
            get {
                return this.gT127Field;
            }
            set {
                this.gT127Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.28")]
        public GT128CONTENT GT128 {
            get {
                return this.gT128Field;
            }
            set {
                this.gT128Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.29")]
        public GT129CONTENT[] GT129 {
            get {
                return this.gT129Field;
            }
            set {
                this.gT129Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.30")]
        public GT130CONTENT GT130 {
            get {
                return this.gT130Field;
            }
            set {
                this.gT130Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.31")]
        public GT131CONTENT GT131 {
            get {
                return this.gT131Field;
            }
            set {
                this.gT131Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.32")]
        public GT132CONTENT GT132 {
            get {
                return this.gT132Field;
            }
            set {
                this.gT132Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.33")]
        public GT133CONTENT GT133 {
            get {
                return this.gT133Field;
            }
            set {
                this.gT133Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.34")]
        public GT134CONTENT[] GT134 {
            get {
                return this.gT134Field;
            }
            set {
                this.gT134Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.35")]
        public GT135CONTENT[] GT135 {
            get {
                return this.gT135Field;
            }
            set {
                this.gT135Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.36")]
        public GT136CONTENT GT136 {
            get {
                return this.gT136Field;
            }
            set {
                this.gT136Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.37")]
        public GT137CONTENT GT137 {
            get {
                return this.gT137Field;
            }
            set {
                this.gT137Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.38")]
        public GT138CONTENT GT138 {
            get {
                return this.gT138Field;
            }
            set {
                this.gT138Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.39")]
        public GT139CONTENT GT139 {
            get {
                return this.gT139Field;
            }
            set {
                this.gT139Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.40")]
        public GT140CONTENT GT140 {
            get {
                return this.gT140Field;
            }
            set {
                this.gT140Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.41")]
        public GT141CONTENT GT141 {
            get {
                return this.gT141Field;
            }
            set {
                this.gT141Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.42")]
        public GT142CONTENT[] GT142 {
            get {
                return this.gT142Field;
            }
            set {
                this.gT142Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.43")]
        public GT143CONTENT GT143 {
            get {
                return this.gT143Field;
            }
            set {
                this.gT143Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.44")]
        public GT144CONTENT[] GT144 {
            get {
                return this.gT144Field;
            }
            set {
                this.gT144Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.45")]
        public GT145CONTENT[] GT145 {
            get {
                return this.gT145Field;
            }
            set {
                this.gT145Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.46")]
        public GT146CONTENT[] GT146 {
            get {
                return this.gT146Field;
            }
            set {
                this.gT146Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.47")]
        public GT147CONTENT GT147 {
            get {
                return this.gT147Field;
            }
            set {
                this.gT147Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.48")]
        public GT148CONTENT GT148 {
            get {
                return this.gT148Field;
            }
            set {
                this.gT148Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.49")]
        public GT149CONTENT GT149 {
            get {
                return this.gT149Field;
            }
            set {
                this.gT149Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.50")]
        public GT150CONTENT GT150 {
            get {
                return this.gT150Field;
            }
            set {
                this.gT150Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.51")]
        public GT151CONTENT[] GT151 {
            get {
                return this.gT151Field;
            }
            set {
                this.gT151Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.52")]
        public GT152CONTENT GT152 {
            get {
                return this.gT152Field;
            }
            set {
                this.gT152Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.53")]
        public GT153CONTENT GT153 {
            get {
                return this.gT153Field;
            }
            set {
                this.gT153Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.54")]
        public GT154CONTENT GT154 {
            get {
                return this.gT154Field;
            }
            set {
                this.gT154Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.55")]
        public GT155CONTENT[] GT155 {
            get {
                return this.gT155Field;
            }
            set {
                this.gT155Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.56")]
        public GT156CONTENT GT156 {
            get {
                return this.gT156Field;
            }
            set {
                this.gT156Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GT1.57")]
        public GT157CONTENT GT157 {
            get {
                return this.gT157Field;
            }
            set {
                this.gT157Field = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="GT1.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class GT11CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="GT1.9.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class GT19CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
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
}
