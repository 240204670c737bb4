using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference;

[Serializable]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[XmlType(TypeName = "STF.10.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class STF10CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public STF10CONTENT()
    {
        itemField = "STF";
        typeField = "ST";
        longNameField = "1st Line Address";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "SCH.21.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class SCH21CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public SCH21CONTENT()
    {
        itemField = "SCH";
        typeField = "ST";
        longNameField = "Unit Number";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "SCH.17.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class SCH17CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public SCH17CONTENT()
    {
        itemField = "SCH";
        typeField = "ST";
        longNameField = "1st Line Address";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "SCH.13.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class SCH13CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public SCH13CONTENT()
    {
        itemField = "SCH";
        typeField = "ST";
        longNameField = "Miscellaneous Text (Reason for replacment appointment)";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "ROL.12.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class ROL12CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public ROL12CONTENT()
    {
        itemField = "ROL";
        typeField = "ST";
        longNameField = "1st Line Address";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "PRD.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class PRD5CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public PRD5CONTENT()
    {
        itemField = "PRD";
        typeField = "ST";
        longNameField = "1st Line Address";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "PID.14.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class PID14CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public PID14CONTENT()
    {
        itemField = "PID";
        typeField = "ST";
        longNameField = "Unit Number";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "PES.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class PES4CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public PES4CONTENT()
    {
        itemField = "PES";
        typeField = "ST";
        longNameField = "1st Line Address";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "PEO.21.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class PEO21CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public PEO21CONTENT()
    {
        itemField = "PEO";
        typeField = "ST";
        longNameField = "Unit Number";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "ORC.23.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class ORC23CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public ORC23CONTENT()
    {
        itemField = "ORC";
        typeField = "ST";
        longNameField = "1st Line Address";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "ORC.14.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class ORC14CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public ORC14CONTENT()
    {
        itemField = "ORC";
        typeField = "ST";
        longNameField = "Unit Number";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "OM1.29.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class OM129CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public OM129CONTENT()
    {
        itemField = "OM1";
        typeField = "ST";
        longNameField = "Miscellaneous Text";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "OM1.17.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class OM117CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public OM117CONTENT()
    {
        itemField = "OM1";
        typeField = "ST";
        longNameField = "Miscellaneous Text";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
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
[XmlType(TypeName = "OBR.17.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class OBR17CONTENT : XTN
{
    private string itemField;

    private string typeField;

    private string longNameField;

    public OBR17CONTENT()
    {
        itemField = "OBR";
        typeField = "ST";
        longNameField = "1st Line Address";
    }

    /// <remarks/>
    [XmlAttribute]
    public string Item
    {
        get { return itemField; }
        set { itemField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    /// <remarks/>
    [XmlAttribute]
    public string LongName
    {
        get { return longNameField; }
        set { longNameField = value; }
    }
}
