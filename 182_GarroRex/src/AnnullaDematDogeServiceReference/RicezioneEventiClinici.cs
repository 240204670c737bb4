using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
    [Serializable]
    [XmlType(TypeName = "OM1.7.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class OM17CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [XmlType(TypeName = "OM1.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    public class OM15CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [XmlType(TypeName = "OM1.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    public class OM12CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [XmlType(TypeName = "ODT.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    public class ODT2CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [XmlType(TypeName = "ODT.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    public class ODT1CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [XmlType(TypeName = "ODS.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class ODS3CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [XmlType(TypeName = "ODS.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ODS2CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [XmlType(TypeName = "OBX.17.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    public class OBX17CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [XmlType(TypeName = "OBX.15.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    public class OBX15CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [XmlType(TypeName = "OBX.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class OBX6CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(TypeName = "OBX.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    public class OBX3CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(TypeName = "OBR.47.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class OBR47CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(TypeName = "OBR.46.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class OBR46CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(TypeName = "OBR.45.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    public class OBR45CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [XmlType(TypeName = "OBR.44.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class OBR44CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }
}
