using System.Xml.Serialization;
namespace Calsavio.FSE.it.calsavio.sanita.consenso {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
public class inputDatoAccessorioBean {
    
    private string idDatoAccessorioField;
    
    private string valoreDatoAccessorioField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string idDatoAccessorio {
        get {
            return this.idDatoAccessorioField;
        }
        set {
            this.idDatoAccessorioField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string valoreDatoAccessorio {
        get {
            return this.valoreDatoAccessorioField;
        }
        set {
            this.valoreDatoAccessorioField = value;
        }
    }
}
}
