using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "BLG.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class BLG3CONTENT : CX
    {
        private string itemField;

        private string typeField;

        private string longNameField;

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

        public BLG3CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "3";
            typeField = "CX";
            longNameField = "Charge Type Reason";
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(TypeName = "PID.37.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    public class PID37CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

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

        public PID37CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "37";
            typeField = "ID";
            longNameField = "Donor Registration Number";
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(TypeName = "PID.32.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class PID32CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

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

        public PID32CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "32";
            typeField = "ID";
            tableField = "0189";
            longNameField = "Ethnic Group";
        }
    }

    [Serializable]
    [XmlType(TypeName = "PID.31.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class PID31CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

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

        public PID31CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "31";
            typeField = "ID";
            tableField = "0136";
            longNameField = "Identity Unknown Indicator";
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [XmlType(TypeName = "PID.30.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    public class PID30CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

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

        public PID30CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "30";
            typeField = "ID";
            tableField = "0136";
            longNameField = "Multiple Birth Indicator";
        }
    }

    [Serializable]
    [XmlType(TypeName = "PID.25.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class PID25CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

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

        public PID25CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "25";
            typeField = "SI";
            longNameField = "Birth Order";
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(TypeName = "PID.24.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class PID24CONTENT
    {
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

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

        public PID24CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "24";
            typeField = "ID";
            tableField = "0136";
            longNameField = "Multiple Birth Indicator";
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [XmlType(TypeName = "PID.23.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PID23CONTENT
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        private string valueField;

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

        public PID23CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "23";
            typeField = "ST";
            longNameField = "Birth Place";
        }
    }

    [Serializable]
    [XmlInclude(typeof(PID20CONTENT))]
    [XmlInclude(typeof(STF22CONTENT))]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:hl7-org:v2xml")]
    public class DLN
    {
        private DLN1CONTENT dLN1Field;

        private DLN2CONTENT dLN2Field;

        private DLN3CONTENT dLN3Field;

        [XmlElement("DLN.1")]
        public DLN1CONTENT DLN1
        {
            get
            {
                return dLN1Field;
            }
            set
            {
                dLN1Field = value;
            }
        }

        [XmlElement("DLN.2")]
        public DLN2CONTENT DLN2
        {
            get
            {
                return dLN2Field;
            }
            set
            {
                dLN2Field = value;
            }
        }

        [XmlElement("DLN.3")]
        public DLN3CONTENT DLN3
        {
            get
            {
                return dLN3Field;
            }
            set
            {
                dLN3Field = value;
            }
        }

        public DLN()
        {
            Inizialization.ExecuteInits();
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "STF.22.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class STF22CONTENT : DLN
    {
        private string itemField;

        private string typeField;

        private string longNameField;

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

        public STF22CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "22";
            typeField = "DLN";
            longNameField = "Driver's License Number - Employee";
        }
    }
}
