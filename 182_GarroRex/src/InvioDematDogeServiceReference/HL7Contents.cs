namespace GarroRex.InvioDematDogeServiceReference
{
    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "SID.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategory("code")]
    public class SID1CONTENT : CE1
    {
        private string item;
        private string type;
        private string longName;

        public SID1CONTENT()
        {
            item = "";
            type = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.25.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    public class SCH25CONTENT : CE1
    {
        private string item;
        private string type;
        private string table;
        private string longName;

        public SCH25CONTENT()
        {
            item = "";
            type = "";
            table = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.10.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategory("code")]
    public class SCH10CONTENT : CE1
    {
        private string item;
        private string type;
        private string longName;

        public SCH10CONTENT()
        {
            item = "";
            type = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.8.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH8CONTENT : CE1
    {
        private string item;
        private string type;
        private string table;
        private string longName;

        public SCH8CONTENT()
        {
            item = "";
            type = "";
            table = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.7.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH7CONTENT : CE1
    {
        private string item;
        private string type;
        private string table;
        private string longName;

        public SCH7CONTENT()
        {
            item = "";
            type = "";
            table = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    public class SCH6CONTENT : CE1
    {
        private string item;
        private string type;
        private string longName;

        public SCH6CONTENT()
        {
            item = "";
            type = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Xml.Serialization.XmlType(TypeName = "SCH.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SCH5CONTENT : CE1
    {
        private string item;
        private string type;
        private string longName;

        public SCH5CONTENT()
        {
            item = "";
            type = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.44.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class SAC44CONTENT : CE1
    {
        private string item;
        private string type;
        private string table;
        private string longName;

        public SAC44CONTENT()
        {
            item = "";
            type = "";
            table = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.42.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    public class SAC42CONTENT : CE1
    {
        private string item;
        private string type;
        private string table;
        private string longName;

        public SAC42CONTENT()
        {
            item = "";
            type = "";
            table = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.41.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    public class SAC41CONTENT : CE1
    {
        private string item;
        private string type;
        private string table;
        private string longName;

        public SAC41CONTENT()
        {
            item = "";
            type = "";
            table = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.40.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    public class SAC40CONTENT : CE1
    {
        private string item;
        private string type;
        private string table;
        private string longName;

        public SAC40CONTENT()
        {
            item = "";
            type = "";
            table = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.39.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class SAC39CONTENT : CE1
    {
        private string item;
        private string type;
        private string longName;

        public SAC39CONTENT()
        {
            item = "";
            type = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.37.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    public class SAC37CONTENT : CE1
    {
        private string item;
        private string type;
        private string longName;

        public SAC37CONTENT()
        {
            item = "";
            type = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.35.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class SAC35CONTENT : CE1
    {
        private string item;
        private string type;
        private string longName;

        public SAC35CONTENT()
        {
            item = "";
            type = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "SAC.33.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class SAC33CONTENT : CE1
    {
        private string item;
        private string type;
        private string longName;

        public SAC33CONTENT()
        {
            item = "";
            type = "";
            longName = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }
    }
}
