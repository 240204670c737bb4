using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.InvioDematDogeServiceReference
{/// <remarks/>
[GeneratedCode("System.Xml", "4.7.2612.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(TypeName = "OM1.30.CONTENT", Namespace = "urn:hl7-org:v2xml", IncludeInSchema = true)]
[Serializable]
public class OM130CONTENT : CWE
{
  private string itemField;

  private string typeField;

  private string tableField;

  private string longNameField;

  public OM130CONTENT()
  {
    itemField ="";
    typeField ="";
    tableField ="";
    longNameField ="";
  }

  /// <remarks/>
  [XmlAttribute]
  public string Item
  {
    get => itemField;
      set => itemField = value;
  }

  /// <remarks/>
  [XmlAttribute]
  public string Type
  {
    get => typeField;
      set => typeField = value;
  }

  /// <remarks/>
  [XmlAttribute]
  public string Table
  {
    get => tableField;
      set => tableField = value;
  }

  /// <remarks/>
  [XmlAttribute]
  public string LongName
  {
    get => longNameField;
      set => longNameField = value;
  }
}
}
