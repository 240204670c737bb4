using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Elvetia.NORVATEC.Gate.AnnullaDematDogeServiceReference
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "ACC.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ACC2CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public ACC2CONTENT()
        {
            itemField = "528";
            typeField = "CE";
            tableField = "HL70050";
            longNameField = "Accident Code";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "ABS.13.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ABS13CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public ABS13CONTENT()
        {
            itemField = "1526";
            typeField = "CE";
            tableField = "HL70425";
            longNameField = "Newborn Code";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "ABS.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ABS11CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public ABS11CONTENT()
        {
            itemField = "1524";
            typeField = "CE";
            tableField = "HL70424";
            longNameField = "Gestation Category Code";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "ABS.9.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ABS9CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public ABS9CONTENT()
        {
            itemField = "1522";
            typeField = "CE";
            tableField = "HL70423";
            longNameField = "Case Category Code";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "ABS.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ABS6CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public ABS6CONTENT()
        {
            itemField = "1519";
            typeField = "CE";
            tableField = "HL70422";
            longNameField = "Triage Code";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "ABS.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ABS3CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public ABS3CONTENT()
        {
            itemField = "1516";
            typeField = "CE";
            tableField = "HL70421";
            longNameField = "Severity of Illness Code";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "ABS.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ABS2CONTENT : CE
    {
        private string itemField;
        private string typeField;
        private string tableField;
        private string longNameField;

        public ABS2CONTENT()
        {
            itemField = "1515";
            typeField = "CE";
            tableField = "HL70069";
            longNameField = "Transfer Medical Service Code";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "XPN.9.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class XPN9CONTENT : CE
    {
        private string typeField;
        private string tableField;
        private string longNameField;

        public XPN9CONTENT()
        {
            typeField = "CE";
            tableField = "HL70448";
            longNameField = "Name Context";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "XCN.16.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class XCN16CONTENT : CE
    {
        private string typeField;
        private string tableField;
        private string longNameField;

        public XCN16CONTENT()
        {
            typeField = "CE";
            tableField = "HL70448";
            longNameField = "Name Context";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "VID.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class VID3CONTENT : CE
    {
        private string typeField;
        private string longNameField;

        public VID3CONTENT()
        {
            typeField = "CE";
            longNameField = "International Version ID";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "VID.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class VID2CONTENT : CE
    {
        private string typeField;
        private string tableField;
        private string longNameField;

        public VID2CONTENT()
        {
            typeField = "CE";
            tableField = "HL70399";
            longNameField = "Internationalization Code";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "TQ.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class TQ11CONTENT : CE
    {
        private string typeField;
        private string longNameField;

        public TQ11CONTENT()
        {
            typeField = "CE";
            longNameField = "Occurrence Duration";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "PRL.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PRL1CONTENT : CE
    {
        private string typeField;
        private string longNameField;

        public PRL1CONTENT()
        {
            typeField = "CE";
            longNameField = "Parent Observation Identifier";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "PPN.17.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PPN17CONTENT : CE
    {
        private string typeField;
        private string tableField;
        private string longNameField;

        public PPN17CONTENT()
        {
            typeField = "CE";
            tableField = "HL70448";
            longNameField = "Name Context";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "PIP.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PIP2CONTENT : CE
    {
        private string typeField;
        private string tableField;
        private string longNameField;

        public PIP2CONTENT()
        {
            typeField = "CE";
            tableField = "HL70526";
            longNameField = "Privilege Class";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "PIP.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class PIP1CONTENT : CE
    {
        private string typeField;
        private string tableField;
        private string longNameField;

        public PIP1CONTENT()
        {
            typeField = "CE";
            tableField = "HL70525";
            longNameField = "Privilege";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "MOC.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class MOC2CONTENT : CE
    {
        private string typeField;
        private string longNameField;

        public MOC2CONTENT()
        {
            typeField = "CE";
            longNameField = "Charge Code";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "ELD.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class ELD4CONTENT : CE
    {
        private string typeField;
        private string tableField;
        private string longNameField;

        public ELD4CONTENT()
        {
            typeField = "CE";
            tableField = "HL70357";
            longNameField = "Code Identifying Error";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "DIN.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class DIN2CONTENT : CE
    {
        private string typeField;
        private string tableField;
        private string longNameField;

        public DIN2CONTENT()
        {
            typeField = "CE";
            tableField = "HL70531";
            longNameField = "Institution Name";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "CQ.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class CQ2CONTENT : CE
    {
        private string typeField;
        private string longNameField;

        public CQ2CONTENT()
        {
            typeField = "CE";
            longNameField = "Units";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "CP.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class CP5CONTENT : CE
    {
        private string typeField;
        private string longNameField;

        public CP5CONTENT()
        {
            typeField = "CE";
            longNameField = "Range Units";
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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "AIL.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class AIL6CONTENT : TS
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public AIL6CONTENT()
        {
            itemField = "1202";
            typeField = "TS";
            longNameField = "Start Date/Time";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "TS.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class TS1CONTENT
    {
        private string typeField;
        private string longNameField;
        private string valueField;

        public TS1CONTENT()
        {
            typeField = "DTM";
            longNameField = "Time";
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

        [XmlText]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "TS.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class TS2CONTENT
    {
        private string typeField;
        private string tableField;
        private string longNameField;
        private string valueField;

        public TS2CONTENT()
        {
            typeField = "ID";
            tableField = "HL70529";
            longNameField = "Degree of Precision";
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

        [XmlText]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "VAR.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class VAR3CONTENT : TS
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public VAR3CONTENT()
        {
            itemField = "1214";
            typeField = "TS";
            longNameField = "Stated Variance Date/Time";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "VAR.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class VAR2CONTENT : TS
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public VAR2CONTENT()
        {
            itemField = "1213";
            typeField = "TS";
            longNameField = "Documented Date/Time";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "URS.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class URS3CONTENT : TS
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public URS3CONTENT()
        {
            itemField = "54";
            typeField = "TS";
            longNameField = "R/U When Data End Date/Time";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "URS.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class URS2CONTENT : TS
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public URS2CONTENT()
        {
            itemField = "53";
            typeField = "TS";
            longNameField = "R/U When Data Start Date/Time";
        }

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
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "URD.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    public class URD1CONTENT : TS
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public URD1CONTENT()
        {
            itemField = "45";
            typeField = "TS";
            longNameField = "R/U Date/Time";
        }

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
}
