namespace GarroRex.InvioDematDogeServiceReference {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PRD.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PRD2CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public PRD2CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-2101722823 ^ 2101665086);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-597673454 ^ -597599838);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-1289273261 ^ 1289345960);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PID.9.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PID9CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public PID9CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-625291686 ^ -625235336);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1320800736 >> 3 ^ -165042572);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-735089896 ^ 295624229 ^ -978267887);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PID.6.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PID6CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public PID6CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1622887991 ^ 1622813309);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-2101722823 ^ 2101665142);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-273439529 ^ -273497981);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PEO.19.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class PEO19CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public PEO19CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-306234857 ^ -1848068021 ^ 2087118556);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(2070044989 + 558193690) ^ -1666785561);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1730617444 >> 5 ^ 54025615);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="NK1.30.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class NK130CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public NK130CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1752551676 ^ -1752478786);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-869914479 ^ -869840095);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1729475771 ^ 1729417343);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="NK1.26.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class NK126CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public NK126CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(320021360 >> 6 ^ 5056711);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~2045895236 ^ -2045805045);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1719029881 ^ 1719088173);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="NK1.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class NK12CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public NK12CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1642142103 ^ -1642102118);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1114654182 >> 6 ^ -17343144);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1437722526 ^ 1437631330);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MRG.7.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class MRG7CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public MRG7CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1023816369 ^ 1023891385);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1721643597 ^ 1721717245);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(191565381 ^ 1991405821 ^ 2111314860);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.52.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class IN252CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public IN252CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-869914479 ^ -869839443);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-270517887 ^ -270443983);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1229106182 ^ -1772517790 ^ 551923934);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.49.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class IN249CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public IN249CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1405555960 ^ -1405514112);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1910637998 ^ -1910728222);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1435859673 ^ -1435770699);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.40.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class IN240CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public IN240CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1517782117 ^ -1517740079);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(249853045 ^ 249894853);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1405555960 ^ -1405513892);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.22.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class IN222CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public IN222CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(435638606 ^ 435565696);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-942680934 ^ -942754006);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1468555935 ^ -1468598087);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.9.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class IN29CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public IN29CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1297554220 + 797064885) ^ -500546159);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-270517887 ^ -270443983);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(949435763 ^ 949377873);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN2.7.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class IN27CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public IN27CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(801375155 ^ 801465827);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1521350827 ^ -832567789 ^ -1798529784);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-270517887 ^ -270442533);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN1.16.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class IN116CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public IN116CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1804436813 - -329157722) ^ -1475321457);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1368448071 ^ 1368506359);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1278872253 >> 5 ^ -39892698);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IN1.6.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class IN16CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public IN16CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1642142103 ^ -1642102586);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(43470166)) ^ -43396838);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1635816461 + -1104058721) ^ 1555149866);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IAM.14.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class IAM14CONTENT : XPN {
        
        private string fieldItem;
        
        private string fieldType;
        
        private string fieldLongName;
        
        public IAM14CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.fieldItem = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1120268137 ^ 1120176539);
            this.fieldType = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1584403135 ^ -1584492815);
            this.fieldLongName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(1249861699)) ^ -1249773245);
        }
        
        /// <remarks/>
        #pragma warning disable 0114
        [System.Xml.Serialization.XmlAttributeAttribute()]
        #pragma warning restore 0114
        public string Item {
            get {
                return this.fieldItem;
            }
            set {
                this.fieldItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.fieldType;
            }
            set {
                this.fieldType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.fieldLongName;
            }
            set {
                this.fieldLongName = value;
            }
        }
    }
}
