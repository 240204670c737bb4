namespace GarroRex.InvioDematDogeServiceReference
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Xml;

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM13CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

        public OM13CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1207509265 ^ 1207485415);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1229106182 ^ -1772517790 ^ 551846096);
            tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1815020000 ^ 1815011722);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1526880389 << 6 ^ -1063796160);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.4.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM14CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

        public OM14CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1068382343 ^ -1068489644);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(338288877 + 447394986) ^ 785694943);
            tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-2131518884 >> 5 ^ -66626690);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-316391796 ^ 316285509);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.8.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM18CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

        public OM18CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(409268429 ^ 409277329);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-306234857 ^ -1848068021 ^ 2087177782);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(595002760 ^ 594994926);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.9.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM19CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

        public OM19CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1526880389 << 6 ^ -1063796032);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(392017775 ^ 392035077);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(4131403 ^ 4123073);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.10.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM110CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

        public OM110CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(409268429 ^ 409277229);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(392017775 ^ 392035077);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1810711400 << 1 ^ -673487558);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.11.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM111CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

        public OM111CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(960355711 ^ -486084179 ^ -633681764);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1207509265 ^ 1207528827);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1399673538 ^ -1399633562);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.12.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM112CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

        public OM112CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-1064657163)) ^ 1064600993);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(1514111642 - 452928296) ^ 1061161530);
            tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(392017775 ^ 391999683);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(1959172098 - -552454034) ^ -1783252192);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.15.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM115CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

        public OM115CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-735089896 ^ 295624229 ^ -978300435);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(274007063)) ^ -274026847);
            tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(409268429 ^ 409220961);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-597673454 ^ -597565752);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.18.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM118CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

        public OM118CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1136909187 + 1715672920) ^ 578739909);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-2131518884 >> 5 ^ -66598876);
            tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1029809575 << 2 ^ 175672446);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(274007063)) ^ -273998139);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.20.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM120CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

        public OM120CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-1289273261 ^ 1289312984);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(2000804749 ^ 2000787431);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1945463378 ^ -1945407280);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.23.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM123CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

        public OM123CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(338288877 + 447394986) ^ 785739837);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1321985494 ^ 1321926950);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1729475771 ^ 1729384719);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.24.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM124CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

        public OM124CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(312606918 ^ 312730926);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1807827783 << 6 ^ 263178928);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(839566011 ^ 631686413 ^ 397271620);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.25.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM125CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

        public OM125CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(392017775 ^ 391926139);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(338688656 ^ 338669528);
            tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1910637998 ^ -1910760372);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-1289273261 ^ 1289312668);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(TypeName="OM1.26.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM126CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

        public OM126CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-869914479 ^ -869806389);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(854738929 << 3 ^ -1752012096);
            tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1752551676 ^ -1752446624);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(520046849 ^ 520007543);
        }

        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
