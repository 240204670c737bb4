using System.Xml.Serialization;
namespace Calsavio.FSE.it.calsavio.sanita.consenso {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
public class resultBean {
    
    private string codeField;
    
    private resultConsensiBean[] consensiField;
    
    private byte[] templateField;
    
    private int valueField;
    
    private bool valueFieldSpecified;
    
    private resultOggettoBean[] oggettoField;
    
    private string disclosuresIdCurrentField;
    
    private string disclosuresIdPastField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string code {
        get {
            return this.codeField;
        }
        set {
            this.codeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("consensi", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public resultConsensiBean[] consensi {
        get {
            return this.consensiField;
        }
        set {
            this.consensiField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")]
    public byte[] template {
        get {
            return this.templateField;
        }
        set {
            this.templateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool valueSpecified {
        get {
            return this.valueFieldSpecified;
        }
        set {
            this.valueFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("oggetto", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public resultOggettoBean[] oggetto {
        get {
            return this.oggettoField;
        }
        set {
            this.oggettoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string disclosuresIdCurrent {
        get {
            return this.disclosuresIdCurrentField;
        }
        set {
            this.disclosuresIdCurrentField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string disclosuresIdPast {
        get {
            return this.disclosuresIdPastField;
        }
        set {
            this.disclosuresIdPastField = value;
        }
    }
}
}
