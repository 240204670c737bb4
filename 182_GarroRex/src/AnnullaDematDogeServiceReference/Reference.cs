namespace GarroRex.AnnullaDematDogeServiceReference {
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "TCC.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class TCC2CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public TCC2CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(1249861699)) ^ -1249872059);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1635816461 + -1104058721) ^ 1555051606);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-2101722823 ^ 2101696450);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.27.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH27CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SCH27CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1584597183 ^ 1584656349);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(476848703 ^ 476890363);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1405555960 ^ -1405612956);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.26.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH26CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SCH26CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-316391796 ^ 316352229);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1067325023 ^ -1067380891);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-734473706 ^ -734513738);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.24.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH24CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SCH24CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-537811569 ^ -537834319);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1188341936 ^ -1188318828);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1720964360 ^ 1720925248);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.23.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH23CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SCH23CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1008694028 ^ -1008704144);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-1350554416)) ^ 1350514164);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1655280951 ^ -1655274681);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH4CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SCH4CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(761216926 << 6 ^ 1473187402);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1526880389 << 6 ^ -1063860348);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1023816369 ^ 1023859557);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH2CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SCH2CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1856886675 ^ 1856847469);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1804436813 - -329157722) ^ -1475223095);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1325364367 ^ -1325375111);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH1CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SCH1CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1442524538 ^ -1442563920);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1320800736 >> 3 ^ -165141760);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(52192622 ^ 52203310);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.13.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SAC13CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SAC13CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-734473706 ^ -734513032);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(854738929 << 3 ^ -1751983796);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(4131403 ^ 4186161);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.10.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SAC10CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SAC10CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(595002760 ^ 595062548);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(52192622 ^ 52200362);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-664528245 ^ -664473565);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SAC5CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SAC5CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(392017775 ^ 391994815);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1720964360 ^ 1720923084);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(520046849 ^ 520070109);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SAC4CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SAC4CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1584403135 ^ -1584462243);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1945463378 ^ -1945472150);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(121016912 << 2 ^ 484090472);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SAC3CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SAC3CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(320021360 >> 6 ^ 5023739);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1642142103 ^ -1642200916);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-316391796 ^ 316353265);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SAC2CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SAC2CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1108649509 ^ 1108626827);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(839566011 ^ 631686413 ^ 397205874);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(520046849 ^ 520069819);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SAC1CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public SAC1CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-942680934 ^ -942719108);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-2101722823 ^ 2101696514);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-561591851 ^ -1524380869 ^ 2074470684);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "ROL.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ROL1CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public ROL1CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-262268352 ^ -262211984);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-625291686 ^ -625334114);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-306234857 ^ -1848068021 ^ 2087153248);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "RF1.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class RF111CONTENT : EI {
        private string item;

        private string type;

        private string longName;

        public RF111CONTENT() {
            this.item = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-734473706 ^ -734511498);
            this.type = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~349134070 ^ -349157939);
            this.longName = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1008694028 ^ -1008705384);
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Item {
            get {
                return this.item;
            }
            set {
                this.item = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LongName {
            get {
                return this.longName;
            }
            set {
                this.longName = value;
            }
        }
    }
}
