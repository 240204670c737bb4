using System;
using System.ComponentModel;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace GarroRex.InvioDematDogeServiceReference {
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRA.7.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRA7CONTENT : PIP {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public PRA7CONTENT() {
            this.itemField = ProtectedStrings.Get(unchecked(2113968887 + 327524910) ^ -1853373693);
            this.typeField = ProtectedStrings.Get(unchecked(832492463 + 458768998) ^ 1291249701);
            this.longNameField = ProtectedStrings.Get(unchecked(-561591851 ^ -1524380869 ^ 2074410196));
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    [XmlIncludeAttribute(typeof(PRA7CONTENT))]
    public class PIP {
        
        private PIP1CONTENT pIP1Field;
        
        private PIP2CONTENT pIP2Field;
        
        private PIP3CONTENT pIP3Field;
        
        private PIP4CONTENT pIP4Field;
        
        private PIP5CONTENT pIP5Field;
        
        [XmlElementAttribute("PIP.1")]
        public PIP1CONTENT PIP1 {
            get {
                return this.pIP1Field;
            }
            set {
                this.pIP1Field = value;
            }
        }
        
        [XmlElementAttribute("PIP.2")]
        public PIP2CONTENT PIP2 {
            get {
                return this.pIP2Field;
            }
            set {
                this.pIP2Field = value;
            }
        }
        
        [XmlElementAttribute("PIP.3")]
        public PIP3CONTENT PIP3 {
            get {
                return this.pIP3Field;
            }
            set {
                this.pIP3Field = value;
            }
        }
        
        [XmlElementAttribute("PIP.4")]
        public PIP4CONTENT PIP4 {
            get {
                return this.pIP4Field;
            }
            set {
                this.pIP4Field = value;
            }
        }
        
        [XmlElementAttribute("PIP.5")]
        public PIP5CONTENT PIP5 {
            get {
                return this.pIP5Field;
            }
            set {
                this.pIP5Field = value;
            }
        }

        public PIP() {
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PIP.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PIP3CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PIP3CONTENT() {
            this.typeField = ProtectedStrings.Get(960355711 ^ -486084179 ^ -633702584);
            this.longNameField = ProtectedStrings.Get(1023816369 ^ 1023824835);
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PIP.4.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PIP4CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PIP4CONTENT() {
            this.typeField = ProtectedStrings.Get(312606918 ^ 312695644);
            this.longNameField = ProtectedStrings.Get(-1399673538 ^ -1399706280);
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRA.8.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRA8CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PRA8CONTENT() {
            this.itemField = ProtectedStrings.Get(~2045895236 ^ -2045778967);
            this.typeField = ProtectedStrings.Get(-597673454 ^ -597597816);
            this.longNameField = ProtectedStrings.Get(unchecked(-(-441685650)) ^ 441608396);
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRA.10.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRA10CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PRA10CONTENT() {
            this.itemField = ProtectedStrings.Get(1383386448 ^ 1383412700);
            this.typeField = ProtectedStrings.Get(unchecked(-(-441685650)) ^ 441634056);
            this.longNameField = ProtectedStrings.Get(~909556765 ^ -909591174);
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRA.12.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRA12CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PRA12CONTENT() {
            this.itemField = ProtectedStrings.Get(unchecked(-(-1064657163)) ^ 1064607691);
            this.typeField = ProtectedStrings.Get(520046849 ^ 519969527);
            this.longNameField = ProtectedStrings.Get(-1912339286 ^ -1912210842);
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRB.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRBCONTENT {
        
        private PRB1CONTENT pRB1Field;

        private PRB2CONTENT pRB2Field;
        
        private PRB3CONTENT pRB3Field;
        
        private PRB4CONTENT pRB4Field;
        
        private PRB5CONTENT pRB5Field;
        
        private PRB6CONTENT pRB6Field;
        
        private PRB7CONTENT pRB7Field;
        
        private PRB8CONTENT pRB8Field;
        
        private PRB9CONTENT pRB9Field;
        
        private PRB10CONTENT pRB10Field;
        
        private PRB11CONTENT[] pRB11Field;
        
        private PRB12CONTENT pRB12Field;
        
        private PRB13CONTENT pRB13Field;
        
        private PRB14CONTENT pRB14Field;
        
        private PRB15CONTENT pRB15Field;
        
        private PRB16CONTENT pRB16Field;
        
        private PRB17CONTENT pRB17Field;
        
        private PRB18CONTENT pRB18Field;
        
        private PRB19CONTENT pRB19Field;
        
        private PRB20CONTENT pRB20Field;
        
        private PRB21CONTENT pRB21Field;
        
        private PRB22CONTENT pRB22Field;
        
        private PRB23CONTENT pRB23Field;
        
        private PRB24CONTENT pRB24Field;
        
        private PRB25CONTENT pRB25Field;
        
        private System.Xml.XmlElement anyField;
        
        [XmlElementAttribute("PRB.1")]
        public PRB1CONTENT PRB1 {
            get {
                return this.pRB1Field;
            }
            set {
                this.pRB1Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.2")]
        public PRB2CONTENT PRB2 {
            get {
                return this.pRB2Field;
            }
            set {
                this.pRB2Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.3")]
        public PRB3CONTENT PRB3 {
            get {
                return this.pRB3Field;
            }
            set {
                this.pRB3Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.4")]
        public PRB4CONTENT PRB4 {
            get {
                return this.pRB4Field;
            }
            set {
                this.pRB4Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.5")]
        public PRB5CONTENT PRB5 {
            get {
                return this.pRB5Field;
            }
            set {
                this.pRB5Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.6")]
        public PRB6CONTENT PRB6 {
            get {
                return this.pRB6Field;
            }
            set {
                this.pRB6Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.7")]
        public PRB7CONTENT PRB7 {
            get {
                return this.pRB7Field;
            }
            set {
                this.pRB7Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.8")]
        public PRB8CONTENT PRB8 {
            get {
                return this.pRB8Field;
            }
            set {
                this.pRB8Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.9")]
        public PRB9CONTENT PRB9 {
            get {
                return this.pRB9Field;
            }
            set {
                this.pRB9Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.10")]
        public PRB10CONTENT PRB10 {
            get {
                return this.pRB10Field;
            }
            set {
                this.pRB10Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.11")]
        public PRB11CONTENT[] PRB11 {
            get {
                return this.pRB11Field;
            }
            set {
                this.pRB11Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.12")]
        public PRB12CONTENT PRB12 {
            get {
                return this.pRB12Field;
            }
            set {
                this.pRB12Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.13")]
        public PRB13CONTENT PRB13 {
            get {
                return this.pRB13Field;
            }
            set {
                this.pRB13Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.14")]
        public PRB14CONTENT PRB14 {
            get {
                return this.pRB14Field;
            }
            set {
                this.pRB14Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.15")]
        public PRB15CONTENT PRB15 {
            get {
                return this.pRB15Field;
            }
            set {
                this.pRB15Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.16")]
        public PRB16CONTENT PRB16 {
            get {
                return this.pRB16Field;
            }
            set {
                this.pRB16Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.17")]
        public PRB17CONTENT PRB17 {
            get {
                return this.pRB17Field;
            }
            set {
                this.pRB17Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.18")]
        public PRB18CONTENT PRB18 {
            get {
                return this.pRB18Field;
            }
            set {
                this.pRB18Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.19")]
        public PRB19CONTENT PRB19 {
            get {
                return this.pRB19Field;
            }
            set {
                this.pRB19Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.20")]
        public PRB20CONTENT PRB20 {
            get {
                return this.pRB20Field;
            }
            set {
                this.pRB20Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.21")]
        public PRB21CONTENT PRB21 {
            get {
                return this.pRB21Field;
            }
            set {
                this.pRB21Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.22")]
        public PRB22CONTENT PRB22 {
            get {
                return this.pRB22Field;
            }
            set {
                this.pRB22Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.23")]
        public PRB23CONTENT PRB23 {
            get {
                return this.pRB23Field;
            }
            set {
                this.pRB23Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.24")]
        public PRB24CONTENT PRB24 {
            get {
                return this.pRB24Field;
            }
            set {
                this.pRB24Field = value;
            }
        }
        
        [XmlElementAttribute("PRB.25")]
        public PRB25CONTENT PRB25 {
            get {
                return this.pRB25Field;
            }
            set {
                this.pRB25Field = value;
            }
        }
        
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        public PRBCONTENT() {
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRB.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRB1CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public PRB1CONTENT() {
            this.itemField = ProtectedStrings.Get(312606918 ^ 312716342);
            this.typeField = ProtectedStrings.Get(2125239731 ^ 2125250811);
            this.tableField = ProtectedStrings.Get(1437722526 ^ 1437616996);
            this.longNameField = ProtectedStrings.Get(801375155 ^ 801484479);
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRB.6.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRB6CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PRB6CONTENT() {
            this.itemField = ProtectedStrings.Get(unchecked(1959172098 - -552454034) ^ -1783258756);
            this.typeField = ProtectedStrings.Get(1108649509 ^ 1108624085);
            this.longNameField = ProtectedStrings.Get(unchecked(-1635816461 + -1104058721) ^ 1555115104);
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRB.17.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRB17CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PRB17CONTENT() {
            this.itemField = ProtectedStrings.Get(604543011 ^ 604595971);
            this.typeField = ProtectedStrings.Get(842578875 >> 3 ^ 105339677);
            this.longNameField = ProtectedStrings.Get(-1655280951 ^ -1655204381);
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRB.20.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRB20CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PRB20CONTENT() {
            this.itemField = ProtectedStrings.Get(1120268137 ^ 1120145467);
            this.typeField = ProtectedStrings.Get(unchecked(-1136909187 + 1715672920) ^ 578805541);
            this.longNameField = ProtectedStrings.Get(unchecked(-2033717007 - -1186520285) ^ -847170926);
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="PRB.24.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRB24CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public PRB24CONTENT() {
            this.itemField = ProtectedStrings.Get(unchecked(-1635816461 + -1104058721) ^ 1555115274);
            this.typeField = ProtectedStrings.Get(839566011 ^ 631686413 ^ 397167580);
            this.longNameField = ProtectedStrings.Get(-597673454 ^ -597572176);
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        [XmlTextAttribute()]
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
