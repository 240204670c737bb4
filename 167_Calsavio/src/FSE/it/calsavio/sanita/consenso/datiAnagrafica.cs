using System.Xml.Serialization;
namespace Calsavio.FSE.it.calsavio.sanita.consenso {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
public class datiAnagrafica {
    
    private string cognomeField;
    
    private string nomeField;
    
    private string codiceFiscaleField;
    
    private string sessoField;
    
    private System.DateTime dataDiNascitaField;
    
    private bool dataDiNascitaFieldSpecified;
    
    private string luogoDiNascitaField;
    
    private string indirizzoDiResidenzaField;
    
    private string civicoDiResidenzaField;
    
    private string comuneDiResidenzaField;
    
    private string provinciaDiResidenzaField;
    
    private string capDiResidenzaField;
    
    private string codiceMPIField;
    
    private string codiceCRAField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string cognome {
        get {
            return this.cognomeField;
        }
        set {
            this.cognomeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string nome {
        get {
            return this.nomeField;
        }
        set {
            this.nomeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string codiceFiscale {
        get {
            return this.codiceFiscaleField;
        }
        set {
            this.codiceFiscaleField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string sesso {
        get {
            return this.sessoField;
        }
        set {
            this.sessoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.DateTime dataDiNascita {
        get {
            return this.dataDiNascitaField;
        }
        set {
            this.dataDiNascitaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool dataDiNascitaSpecified {
        get {
            return this.dataDiNascitaFieldSpecified;
        }
        set {
            this.dataDiNascitaFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string luogoDiNascita {
        get {
            return this.luogoDiNascitaField;
        }
        set {
            this.luogoDiNascitaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string indirizzoDiResidenza {
        get {
            return this.indirizzoDiResidenzaField;
        }
        set {
            this.indirizzoDiResidenzaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string civicoDiResidenza {
        get {
            return this.civicoDiResidenzaField;
        }
        set {
            this.civicoDiResidenzaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string comuneDiResidenza {
        get {
            return this.comuneDiResidenzaField;
        }
        set {
            this.comuneDiResidenzaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string provinciaDiResidenza {
        get {
            return this.provinciaDiResidenzaField;
        }
        set {
            this.provinciaDiResidenzaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string capDiResidenza {
        get {
            return this.capDiResidenzaField;
        }
        set {
            this.capDiResidenzaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string codiceMPI {
        get {
            return this.codiceMPIField;
        }
        set {
            this.codiceMPIField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string codiceCRA {
        get {
            return this.codiceCRAField;
        }
        set {
            this.codiceCRAField = value;
        }
    }
}
}
