namespace GarroRex.InvioDematDogeServiceReference
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "PID.26.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class PID26CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public PID26CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            tableField = "PLACEHOLDER_TABLE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Xml.Serialization.XmlType(TypeName = "PID.22.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    public class PID22CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public PID22CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            tableField = "PLACEHOLDER_TABLE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.Xml.Serialization.XmlType(TypeName = "PID.17.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    public class PID17CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public PID17CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            tableField = "PLACEHOLDER_TABLE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PID.16.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PID16CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public PID16CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            tableField = "PLACEHOLDER_TABLE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.Xml.Serialization.XmlType(TypeName = "PID.15.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PID15CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public PID15CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            tableField = "PLACEHOLDER_TABLE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "PID.10.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    public class PID10CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public PID10CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            tableField = "PLACEHOLDER_TABLE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "PEO.18.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class PEO18CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public PEO18CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.Xml.Serialization.XmlType(TypeName = "PEO.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategory("code")]
    public class PEO2CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public PEO2CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Xml.Serialization.XmlType(TypeName = "PEO.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    public class PEO1CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public PEO1CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.Xml.Serialization.XmlType(TypeName = "PDC.9.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PDC9CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public PDC9CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PDC.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PDC5CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public PDC5CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.Xml.Serialization.XmlType(TypeName = "PDC.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PDC2CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public PDC2CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "PDA.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PDA1CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public PDA1CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.Xml.Serialization.XmlType(TypeName = "PD1.15.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PD115CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public PD115CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            tableField = "PLACEHOLDER_TABLE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Xml.Serialization.XmlType(TypeName = "PD1.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PD111CONTENT : CE1
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public PD111CONTENT()
        {
            itemField = "PLACEHOLDER_ITEM";
            typeField = "PLACEHOLDER_TYPE";
            tableField = "PLACEHOLDER_TABLE";
            longNameField = "PLACEHOLDER_LONG_NAME";
        }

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
