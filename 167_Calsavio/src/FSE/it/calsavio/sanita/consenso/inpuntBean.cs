using System.Xml.Serialization;
namespace Calsavio.FSE.it.calsavio.sanita.consenso {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
public class inpuntBean {
    
    private string applicativoField;
    
    private string attoreField;
    
    private string autoreField;
    
    private System.DateTime dataRiferimentoField;
    
    private bool dataRiferimentoFieldSpecified;
    
    private string funzioneChiamanteField;
    
    private string idOggettoField;
    
    private string idOggettoPadreField;
    
    private string idPazienteField;
    
    private datiAnagrafica datiAnagraficaField;
    
    private string infoOscuramentoField;
    
    private string modificabileField;
    
    private string propagazioneField;
    
    private string tipoConsensoField;
    
    private string tipoOggettoField;
    
    private string tipoOggettoPadreField;
    
    private string tipoOscuramentoField;
    
    private string utenteField;
    
    private string valoreConsensoField;
    
    private string dichiaranteField;
    
    private inputDatoAccessorioBean[] datiAccessoriField;
    
    private inputOggettoBean[] oggettoField;
    
    private string tokenField;
    
    private string uniqueIdField;
    
    private string firmatarioField;
    
    private string documentoBase64Field;
    
    private string usaTokenField;
    
    private string archiviaField;
    
    private string idDisclosureField;
    
    private string strutturaField;
    
    private string requestorIdField;
    
    private string subjectRoleField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string applicativo {
        get {
            return this.applicativoField;
        }
        set {
            this.applicativoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string attore {
        get {
            return this.attoreField;
        }
        set {
            this.attoreField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string autore {
        get {
            return this.autoreField;
        }
        set {
            this.autoreField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.DateTime dataRiferimento {
        get {
            return this.dataRiferimentoField;
        }
        set {
            this.dataRiferimentoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool dataRiferimentoSpecified {
        get {
            return this.dataRiferimentoFieldSpecified;
        }
        set {
            this.dataRiferimentoFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string funzioneChiamante {
        get {
            return this.funzioneChiamanteField;
        }
        set {
            this.funzioneChiamanteField = value;
        }
    }
    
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
    public datiAnagrafica datiAnagrafica {
        get {
            return this.datiAnagraficaField;
        }
        set {
            this.datiAnagraficaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string infoOscuramento {
        get {
            return this.infoOscuramentoField;
        }
        set {
            this.infoOscuramentoField = value;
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
    public string propagazione {
        get {
            return this.propagazioneField;
        }
        set {
            this.propagazioneField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string tipoConsenso {
        get {
            return this.tipoConsensoField;
        }
        set {
            this.tipoConsensoField = value;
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
    public string tipoOscuramento {
        get {
            return this.tipoOscuramentoField;
        }
        set {
            this.tipoOscuramentoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string utente {
        get {
            return this.utenteField;
        }
        set {
            this.utenteField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string valoreConsenso {
        get {
            return this.valoreConsensoField;
        }
        set {
            this.valoreConsensoField = value;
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
    [System.Xml.Serialization.XmlElementAttribute("datiAccessori", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public inputDatoAccessorioBean[] datiAccessori {
        get {
            return this.datiAccessoriField;
        }
        set {
            this.datiAccessoriField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("oggetto", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public inputOggettoBean[] oggetto {
        get {
            return this.oggettoField;
        }
        set {
            this.oggettoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string token {
        get {
            return this.tokenField;
        }
        set {
            this.tokenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string uniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string firmatario {
        get {
            return this.firmatarioField;
        }
        set {
            this.firmatarioField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string documentoBase64 {
        get {
            return this.documentoBase64Field;
        }
        set {
            this.documentoBase64Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string usaToken {
        get {
            return this.usaTokenField;
        }
        set {
            this.usaTokenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string archivia {
        get {
            return this.archiviaField;
        }
        set {
            this.archiviaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string idDisclosure {
        get {
            return this.idDisclosureField;
        }
        set {
            this.idDisclosureField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string struttura {
        get {
            return this.strutturaField;
        }
        set {
            this.strutturaField = value;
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
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string subjectRole {
        get {
            return this.subjectRoleField;
        }
        set {
            this.subjectRoleField = value;
        }
    }
}
}
