namespace GarroRex.AnnullaDematDogeServiceReference
{
    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "RXE.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    public class RXE11CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "RXE.7.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class RXE7CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "RXE.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    public class RXE6CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Xml.Serialization.XmlType(TypeName = "RXE.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    public class RXE5CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "RXE.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    public class RXE2CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.27.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    public class RXD27CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.26.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class RXD26CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.25.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    public class RXD25CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.23.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    public class RXD23CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.21.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class RXD21CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.20.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    public class RXD20CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.17.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class RXD17CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.15.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    public class RXD15CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class RXD6CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    public class RXD5CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2556.0")]
    [System.Xml.Serialization.XmlType(TypeName = "RXD.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class RXD2CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return tableField; }
            set { tableField = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }
}
