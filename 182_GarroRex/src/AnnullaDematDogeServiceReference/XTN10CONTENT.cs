using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference;

[Serializable]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[XmlType(TypeName = "XTN.10.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class XTN10CONTENT
{
    private string typeField;

    private string longNameField;

    private string valueField;

    public XTN10CONTENT()
    {
        typeField = "ST";
        longNameField = "1st Line Address";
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

    /// <remarks/>
    [XmlText]
    public string Value
    {
        get { return valueField; }
        set { valueField = value; }
    }
}

[Serializable]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[XmlType(TypeName = "XTN.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class XTN11CONTENT
{
    private string typeField;

    private string longNameField;

    private string valueField;

    public XTN11CONTENT()
    {
        typeField = "ST";
        longNameField = "Conveyance Type";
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

    /// <remarks/>
    [XmlText]
    public string Value
    {
        get { return valueField; }
        set { valueField = value; }
    }
}

[Serializable]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.7.2556.0")]
[XmlType(TypeName = "XTN.12.CONTENT", Namespace = "urn:hl7-org:v2xml")]
[DesignerCategory("code")]
public class XTN12CONTENT
{
    private string typeField;

    private string longNameField;

    private string valueField;

    public XTN12CONTENT()
    {
        typeField = "ST";
        longNameField = "Unit Number";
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

    /// <remarks/>
    [XmlText]
    public string Value
    {
        get { return valueField; }
        set { valueField = value; }
    }
}
