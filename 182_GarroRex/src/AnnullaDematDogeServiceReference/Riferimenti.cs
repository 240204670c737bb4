using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [XmlType(TypeName = "DLN.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class DLN1CONTENT
    {
        private string typeField;

        private string longNameField;

        private string valueField;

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

        public DLN1CONTENT()
        {
            Inizialization.ExecuteInits();
            typeField = "ST";
            longNameField = "License Number";
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [XmlType(TypeName = "DLN.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class DLN2CONTENT
    {
        private string typeField;

        private string tableField;

        private string longNameField;

        private string valueField;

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

        public DLN2CONTENT()
        {
            Inizialization.ExecuteInits();
            typeField = "IS";
            tableField = "0185";
            longNameField = "Issuing State, Province, Country";
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [XmlType(TypeName = "DLN.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class DLN3CONTENT
    {
        private string typeField;

        private string longNameField;

        private string valueField;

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

        public DLN3CONTENT()
        {
            Inizialization.ExecuteInits();
            typeField = "DT";
            longNameField = "Expiration Date";
        }
    }
}
