namespace GarroRex.AnnullaDematDogeServiceReference {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="AIP.CONTENT")]
    public class AIPCONTENT {
        
        private AIP1CONTENT aip1Field;
        
        private AIP2CONTENT aip2Field;
        
        private AIP3CONTENT[] aip3Field;
        
        private AIP4CONTENT aip4Field;
        
        private AIP5CONTENT aip5Field;
        
        private AIP6CONTENT aip6Field;
        
        private AIP7CONTENT aip7Field;
        
        private AIP8CONTENT aip8Field;
        
        private AIP9CONTENT aip9Field;
        
        private AIP10CONTENT aip10Field;
        
        private AIP11CONTENT aip11Field;
        
        private AIP12CONTENT aip12Field;
        
        private System.Xml.XmlElement anyField;
        
        public AIPCONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.1")]
        public AIP1CONTENT AIP1 {
            get {
                return this.aip1Field;
            }
            set {
                this.aip1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.2")]
        public AIP2CONTENT AIP2 {
            get {
                return this.aip2Field;
            }
            set {
                this.aip2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.3")]
        public AIP3CONTENT[] AIP3 {
            get {
                return this.aip3Field;
            }
            set {
                this.aip3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.4")]
        public AIP4CONTENT AIP4 {
            get {
                return this.aip4Field;
            }
            set {
                this.aip4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.5")]
        public AIP5CONTENT AIP5 {
            get {
                return this.aip5Field;
            }
            set {
                this.aip5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.6")]
        public AIP6CONTENT AIP6 {
            get {
                return this.aip6Field;
            }
            set {
                this.aip6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.7")]
        public AIP7CONTENT AIP7 {
            get {
                return this.aip7Field;
            }
            set {
                this.aip7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.8")]
        public AIP8CONTENT AIP8 {
            get {
                return this.aip8Field;
            }
            set {
                this.aip8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.9")]
        public AIP9CONTENT AIP9 {
            get {
                return this.aip9Field;
            }
            set {
                this.aip9Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.10")]
        public AIP10CONTENT AIP10 {
            get {
                return this.aip10Field;
            }
            set {
                this.aip10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.11")]
        public AIP11CONTENT AIP11 {
            get {
                return this.aip11Field;
            }
            set {
                this.aip11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AIP.12")]
        public AIP12CONTENT AIP12 {
            get {
                return this.aip12Field;
            }
            set {
                this.aip12Field = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="AIP.3.CONTENT")]
    public class AIP3CONTENT : XCN {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public AIP3CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(717442482 << 4 ^ -1405773120);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(952964589 ^ 952907973);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(604543011 ^ 604625353);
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AIP3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DG116CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAC5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVN5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA11CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA9CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH20CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FT124CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FT121CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXO14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IAM18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FT120CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH16CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAC9CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXO15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABS8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABS5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ACC7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABS1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ19CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CER5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BTX15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CM09CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CM05CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BTX14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VAR4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPX20CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA23CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(URD3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXE14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXA10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PR18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QRD8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ROL4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PES2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PD14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OVR5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PDA8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PDA5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV117CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV152CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPX21CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV19CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PR111CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV213CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV17CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PR112CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OVR4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN325CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN314CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR16CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN38CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN130CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXD10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN33CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN23CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC11CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC19CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM720CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR28CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXE13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBX22CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBX16CONTENT))]
    public class XCN {
        
        private XCN1CONTENT xcn1Field;
        
        private XCN2CONTENT xcn2Field;
        
        private XCN3CONTENT xcn3Field;
        
        private XCN4CONTENT xcn4Field;
        
        private XCN5CONTENT xcn5Field;
        
        private XCN6CONTENT xcn6Field;
        
        private XCN7CONTENT xcn7Field;
        
        private XCN8CONTENT xcn8Field;
        
        private XCN9CONTENT xcn9Field;
        
        private XCN10CONTENT xcn10Field;
        
        private XCN11CONTENT xcn11Field;
        
        private XCN12CONTENT xcn12Field;
        
        private XCN13CONTENT xcn13Field;
        
        private XCN14CONTENT xcn14Field;
        
        private XCN15CONTENT xcn15Field;
        
        private XCN16CONTENT xcn16Field;
        
        private XCN17CONTENT xcn17Field;
        
        private XCN18CONTENT xcn18Field;
        
        private XCN19CONTENT xcn19Field;
        
        private XCN20CONTENT xcn20Field;
        
        private XCN21CONTENT xcn21Field;
        
        private XCN22CONTENT xcn22Field;
        
        private XCN23CONTENT xcn23Field;
        
        public XCN() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.1")]
        public XCN1CONTENT XCN1 {
            get {
                return this.xcn1Field;
            }
            set {
                this.xcn1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.2")]
        public XCN2CONTENT XCN2 {
            get {
                return this.xcn2Field;
            }
            set {
                this.xcn2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.3")]
        public XCN3CONTENT XCN3 {
            get {
                return this.xcn3Field;
            }
            set {
                this.xcn3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.4")]
        public XCN4CONTENT XCN4 {
            get {
                return this.xcn4Field;
            }
            set {
                this.xcn4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.5")]
        public XCN5CONTENT XCN5 {
            get {
                return this.xcn5Field;
            }
            set {
                this.xcn5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.6")]
        public XCN6CONTENT XCN6 {
            get {
                return this.xcn6Field;
            }
            set {
                this.xcn6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.7")]
        public XCN7CONTENT XCN7 {
            get {
                return this.xcn7Field;
            }
            set {
                this.xcn7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.8")]
        public XCN8CONTENT XCN8 {
            get {
                return this.xcn8Field;
            }
            set {
                this.xcn8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.9")]
        public XCN9CONTENT XCN9 {
            get {
                return this.xcn9Field;
            }
            set {
                this.xcn9Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.10")]
        public XCN10CONTENT XCN10 {
            get {
                return this.xcn10Field;
            }
            set {
                this.xcn10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.11")]
        public XCN11CONTENT XCN11 {
            get {
                return this.xcn11Field;
            }
            set {
                this.xcn11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.12")]
        public XCN12CONTENT XCN12 {
            get {
                return this.xcn12Field;
            }
            set {
                this.xcn12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.13")]
        public XCN13CONTENT XCN13 {
            get {
                return this.xcn13Field;
            }
            set {
                this.xcn13Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.14")]
        public XCN14CONTENT XCN14 {
            get {
                return this.xcn14Field;
            }
            set {
                this.xcn14Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.15")]
        public XCN15CONTENT XCN15 {
            get {
                return this.xcn15Field;
            }
            set {
                this.xcn15Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.16")]
        public XCN16CONTENT XCN16 {
            get {
                return this.xcn16Field;
            }
            set {
                this.xcn16Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.17")]
        public XCN17CONTENT XCN17 {
            get {
                return this.xcn17Field;
            }
            set {
                this.xcn17Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.18")]
        public XCN18CONTENT XCN18 {
            get {
                return this.xcn18Field;
            }
            set {
                this.xcn18Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.19")]
        public XCN19CONTENT XCN19 {
            get {
                return this.xcn19Field;
            }
            set {
                this.xcn19Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.20")]
        public XCN20CONTENT XCN20 {
            get {
                return this.xcn20Field;
            }
            set {
                this.xcn20Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.21")]
        public XCN21CONTENT XCN21 {
            get {
                return this.xcn21Field;
            }
            set {
                this.xcn21Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.22")]
        public XCN22CONTENT XCN22 {
            get {
                return this.xcn22Field;
            }
            set {
                this.xcn22Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XCN.23")]
        public XCN23CONTENT XCN23 {
            get {
                return this.xcn23Field;
            }
            set {
                this.xcn23Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="XCN.1.CONTENT")]
    public class XCN1CONTENT {
        private string typeField;
        private string longNameField;
        private string valueField;

        public XCN1CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1442524538 ^ -1442537748);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1517782117 ^ -1517725957);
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="XCN.2.CONTENT")]
    public class XCN2CONTENT : FN {
        private string typeField;
        private string longNameField;

        public XCN2CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(52192622 ^ 52250648);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(312606918 ^ 312683960);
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XCN2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XPN1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PPN2CONTENT))]
    public class FN {
        private FN1CONTENT fn1Field;
        private FN2CONTENT fn2Field;
        private FN3CONTENT fn3Field;
        private FN4CONTENT fn4Field;
        private FN5CONTENT fn5Field;
        
        public FN() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
        }

        [System.Xml.Serialization.XmlElementAttribute("FN.1")]
        public FN1CONTENT FN1 {
            get {
                return this.fn1Field;
            }
            set {
                this.fn1Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("FN.2")]
        public FN2CONTENT FN2 {
            get {
                return this.fn2Field;
            }
            set {
                this.fn2Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("FN.3")]
        public FN3CONTENT FN3 {
            get {
                return this.fn3Field;
            }
            set {
                this.fn3Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("FN.4")]
        public FN4CONTENT FN4 {
            get {
                return this.fn4Field;
            }
            set {
                this.fn4Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("FN.5")]
        public FN5CONTENT FN5 {
            get {
                return this.fn5Field;
            }
            set {
                this.fn5Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="FN.1.CONTENT")]
    public class FN1CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public FN1CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(761216926 << 6 ^ 1473227754);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(121016912 << 2 ^ 484140248);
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="FN.2.CONTENT")]
    public class FN2CONTENT {
        private string typeField;
        private string longNameField;
        private string valueField;

        public FN2CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1368448071 ^ 1368428589);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1468555935 ^ -1468616501);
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="FN.3.CONTENT")]
    public class FN3CONTENT {
        private string typeField;
        private string longNameField;
        private string valueField;

        public FN3CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~537366944 ^ -537386443);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(842578875 >> 3 ^ 105265829);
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml", TypeName="FN.4.CONTENT")]
    public class FN4CONTENT {
        private string typeField;
        private string longNameField;
        private string valueField;

        public FN4CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(2132333951 ^ 2132318485);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~349134070 ^ -349073691);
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
