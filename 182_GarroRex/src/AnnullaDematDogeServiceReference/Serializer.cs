namespace GarroRex.AnnullaDematDogeServiceReference
{
    using System.CodeDom.Compiler;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

    [Serializable]
[XmlType(TypeName = "PV1.48.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV148CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

        public PV148CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(unchecked(-(-1075899596)) ^ 1075945216);
            typeField = Localization.GetResource1(-1442524538 ^ -1442564490);
            longNameField = Localization.GetResource1(842045693 ^ 842132267);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.47.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV147CONTENT
    {
        private string itemField;

        private string typeField1;

        private string longNameField;

        private string valueField;

        public PV147CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(unchecked(1959172098 - -552454034) ^ -1783288784);
            typeField1 = Localization.GetResource1(949435763 ^ 949475715);
            longNameField = Localization.GetResource1(-273439529 ^ -273492103);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField1;
            }
            set
            {
                typeField1 = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.46.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV146CONTENT
    {
        private string itemField;

        private string typeField2;

        private string longNameField;

        private string valueField;

        public PV146CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(-1188341936 ^ -1188420552);
            typeField2 = Localization.GetResource1(949435763 ^ 949475715);
            longNameField = Localization.GetResource1(-1434031125 >> 5 ^ -44744659);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField2;
            }
            set
            {
                typeField2 = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.41.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV141CONTENT
    {
        private string itemField;

        private string typeField3;

        private string tableField;

        private string longNameField;

        private string valueField;

        public PV141CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(2132333951 ^ 2132387411);
            typeField3 = Localization.GetResource1(1856886675 ^ 1856865125);
            tableField = Localization.GetResource1(761216926 << 6 ^ 1473156278);
            longNameField = Localization.GetResource1(452796813 ^ 452743877);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField3;
            }
            set
            {
                typeField3 = value;
            }
        }

        [XmlAttribute]
        public string Table
        {
            get
            {
                return tableField;
            }
            set
            {
                tableField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.40.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV140CONTENT
    {
        private string itemField;

        private string typeField4;

        private string tableField;

        private string longNameField;

        private string valueField;

        public PV140CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(unchecked(1722217085 + -1176789227) ^ 545514346);
            typeField4 = Localization.GetResource1(960355711 ^ -486084179 ^ -633636828);
            tableField = Localization.GetResource1(-1434031125 >> 5 ^ -44744611);
            longNameField = Localization.GetResource1(1194208489 ^ 1194287101);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField4;
            }
            set
            {
                typeField4 = value;
            }
        }

        [XmlAttribute]
        public string Table
        {
            get
            {
                return tableField;
            }
            set
            {
                tableField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.39.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV139CONTENT
    {
        private string itemField;

        private string typeField5;

        private string tableField;

        private string longNameField;

        private string valueField;

        public PV139CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(-1295197970 >> 3 ^ -161945175);
            typeField5 = Localization.GetResource1(-734473706 ^ -734492960);
            tableField = Localization.GetResource1(854738929 << 3 ^ -1751954122);
            longNameField = Localization.GetResource1(-1320800736 >> 3 ^ -165038316);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField5;
            }
            set
            {
                typeField5 = value;
            }
        }

        [XmlAttribute]
        public string Table
        {
            get
            {
                return tableField;
            }
            set
            {
                tableField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "DLD.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class DLD1CONTENT
    {
        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

        public DLD1CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            typeField = Localization.GetResource1(-1062217987 ^ -1062239733);
            tableField = Localization.GetResource1(99484867 << 2 ^ 398025030);
            longNameField = Localization.GetResource1(unchecked(1959172098 - -552454034) ^ -1783288552);
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string Table
        {
            get
            {
                return tableField;
            }
            set
            {
                tableField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
[XmlInclude(typeof(PV137CONTENT))]
    public class DLD
    {
        private DLD1CONTENT dLD1Field;

        private DLD2CONTENT dLD2Field;

        [XmlElement("DLD.1")]
        public DLD1CONTENT DLD1
        {
            get
            {
                return dLD1Field;
            }
            set
            {
                dLD1Field = value;
            }
        }

        [XmlElement("DLD.2")]
        public DLD2CONTENT DLD2
        {
            get
            {
                return dLD2Field;
            }
            set
            {
                dLD2Field = value;
            }
        }

        public DLD()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.37.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV137CONTENT : DLD
    {
        private string itemField;

        private string typeField6;

        private string tableField;

        private string longNameField;

        public PV137CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(-561591851 ^ -1524380869 ^ 2074374360);
            typeField6 = Localization.GetResource1(-204419579 >> 3 ^ -25465984);
            tableField = Localization.GetResource1(~349134070 ^ -349056701);
            longNameField = Localization.GetResource1(-734473706 ^ -734420918);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField6;
            }
            set
            {
                typeField6 = value;
            }
        }

        [XmlAttribute]
        public string Table
        {
            get
            {
                return tableField;
            }
            set
            {
                tableField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.36.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV136CONTENT
    {
        private string itemField;

        private string typeField7;

        private string tableField;

        private string longNameField;

        private string valueField;

        public PV136CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(717442482 << 4 ^ -1405769012);
            typeField7 = Localization.GetResource1(1730617444 >> 5 ^ 54095349);
            tableField = Localization.GetResource1(476848703 ^ 476926921);
            longNameField = Localization.GetResource1(-1442524538 ^ -1442471794);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField7;
            }
            set
            {
                typeField7 = value;
            }
        }

        [XmlAttribute]
        public string Table
        {
            get
            {
                return tableField;
            }
            set
            {
                tableField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.35.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV135CONTENT
    {
        private string itemField;

        private string typeField8;

        private string longNameField;

        private string valueField;

        public PV135CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(unchecked(338288877 + 447394986) ^ 785769519);
            typeField8 = Localization.GetResource1(unchecked(-2033717007 - -1186520285) ^ -847145388);
            longNameField = Localization.GetResource1(2132333951 ^ 2132387005);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField8;
            }
            set
            {
                typeField8 = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.34.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV134CONTENT
    {
        private string itemField;

        private string typeField9;

        private string tableField;

        private string longNameField;

        private string valueField;

        public PV134CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(unchecked(-1052175173 + 1628404154) ^ 576323357);
            typeField9 = Localization.GetResource1(409268429 ^ 409248827);
            tableField = Localization.GetResource1(949435763 ^ 949373953);
            longNameField = Localization.GetResource1(-1945463378 ^ -1945377750);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField9;
            }
            set
            {
                typeField9 = value;
            }
        }

        [XmlAttribute]
        public string Table
        {
            get
            {
                return tableField;
            }
            set
            {
                tableField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.33.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV133CONTENT
    {
        private string itemField;

        private string typeField10;

        private string longNameField;

        private string valueField;

        public PV133CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(-537811569 ^ -537865051);
            typeField10 = Localization.GetResource1(121016912 << 2 ^ 484093360);
            longNameField = Localization.GetResource1(-625291686 ^ -625229970);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField10;
            }
            set
            {
                typeField10 = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
[XmlType(TypeName = "PV1.32.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[DesignerCategory("code")]
    public class PV132CONTENT
    {
        private string itemField;

        private string typeField11;

        private string longNameField;

        private string valueField;

        public PV132CONTENT()
        {
            StampaUnicaCRTraduzioni.InitializeResourceManager();
            itemField = Localization.GetResource1(1729475771 ^ 1729414231);
            typeField11 = Localization.GetResource1(~1144934876 ^ -1144960301);
            longNameField = Localization.GetResource1(-942680934 ^ -942758804);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField11;
            }
            set
            {
                typeField11 = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }
}
