using System.Xml.Serialization;
namespace Calsavio.FSE.it.calsavio.sanita.consenso {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
public class inputOggettoBean {
    
    private string idOggettoField;
    
    private string idOggettoPadreField;
    
    private string tipoOggettoField;
    
    private string tipoOggettoPadreField;
    
    private string idPazienteField;
    
    private string requestorIdField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string idOggetto {
        get {
            return this.idOggettoField;
        }
        set {
            this.idOggettoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string idOggettoPadre {
        get {
            return this.idOggettoPadreField;
        }
        set {
            this.idOggettoPadreField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string tipoOggetto {
        get {
            return this.tipoOggettoField;
        }
        set {
            this.tipoOggettoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string tipoOggettoPadre {
        get {
            return this.tipoOggettoPadreField;
        }
        set {
            this.tipoOggettoPadreField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string idPaziente {
        get {
            return this.idPazienteField;
        }
        set {
            this.idPazienteField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string requestorId {
        get {
            return this.requestorIdField;
        }
        set {
            this.requestorIdField = value;
        }
    }
}
}
