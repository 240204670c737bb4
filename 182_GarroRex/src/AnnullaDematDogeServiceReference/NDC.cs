using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
    [Serializable]
    [XmlType(TypeName = "CSR.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class CSR4CONTENT : CX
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

        public CSR4CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "4";
            typeField = "CSU";
            longNameField = "Monitoring System";
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [XmlType(TypeName = "CDM.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class CDM11CONTENT : CX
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

        public CDM11CONTENT()
        {
            Inizialization.ExecuteInits();
            itemField = "11";
            typeField = "CNE";
            longNameField = "Primary Diagnostic Code";
        }
    }
}
