using System.Xml.Serialization;
namespace Calsavio.FSE.it.calsavio.sanita.consenso {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
public class resultConsensiBean {
    
    private string codiceDichField;
    
    private string descBreveDichField;
    
    private string descrizioneTipoField;
    
    private string dichiaranteField;
    
    private System.DateTime fineValiditaField;
    
    private bool fineValiditaFieldSpecified;
    
    private string modificabileField;
    
    private string noteField;
    
    private string oscurabileTipoField;
    
    private string tipoField;
    
    private string valoreField;
    
    private resultDatoAccessorioBean[] datiAccessoriField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string codiceDich {
        get {
            return this.codiceDichField;
        }
        set {
            this.codiceDichField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string descBreveDich {
        get {
            return this.descBreveDichField;
        }
        set {
            this.descBreveDichField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string descrizioneTipo {
        get {
            return this.descrizioneTipoField;
        }
        set {
            this.descrizioneTipoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string dichiarante {
        get {
            return this.dichiaranteField;
        }
        set {
            this.dichiaranteField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.DateTime fineValidita {
        get {
            return this.fineValiditaField;
        }
        set {
            this.fineValiditaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool fineValiditaSpecified {
        get {
            return this.fineValiditaFieldSpecified;
        }
        set {
            this.fineValiditaFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string modificabile {
        get {
            return this.modificabileField;
        }
        set {
            this.modificabileField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string note {
        get {
            return this.noteField;
        }
        set {
            this.noteField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string oscurabileTipo {
        get {
            return this.oscurabileTipoField;
        }
        set {
            this.oscurabileTipoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string tipo {
        get {
            return this.tipoField;
        }
        set {
            this.tipoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string valore {
        get {
            return this.valoreField;
        }
        set {
            this.valoreField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("datiAccessori", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public resultDatoAccessorioBean[] datiAccessori {
        get {
            return this.datiAccessoriField;
        }
        set {
            this.datiAccessoriField = value;
        }
    }
}
}
