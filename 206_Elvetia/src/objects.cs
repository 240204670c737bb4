using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class informazioniStampa {
    private font[] listaFontField;

    private stampa[] stampaField;

    private listaErrori listaErroriField;

    [System.Xml.Serialization.XmlArrayItemAttribute("font", IsNullable = false)]
    public font[] listaFont {
        get {
            return this.listaFontField;
        }
        set {
            this.listaFontField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("stampa")]
    public stampa[] stampa {
        get {
            return this.stampaField;
        }
        set {
            this.stampaField = value;
        }
    }

    public listaErrori listaErrori {
        get {
            return this.listaErroriField;
        }
        set {
            this.listaErroriField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class font {

    private string facenameField;

    private string heightField;

    private string idField;

    private string italicField;

    private string strictField;

    private string underlineField;

    private string weightField;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string facename {
        get {
            return this.facenameField;
        }
        set {
            this.facenameField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string height {
        get {
            return this.heightField;
        }
        set {
            this.heightField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "NCName")]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string italic {
        get {
            return this.italicField;
        }
        set {
            this.italicField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string strict {
        get {
            return this.strictField;
        }
        set {
            this.strictField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string underline {
        get {
            return this.underlineField;
        }
        set {
            this.underlineField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string weight {
        get {
            return this.weightField;
        }
        set {
            this.weightField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class stampa {

    private testo[] contenutoField;

    private string deviceField;

    [XmlAttribute("formato_interno_ML")]
    public string formato_interno_ML;
    [XmlAttribute("formato_interno_MT")]
    public string formato_interno_MT;
    [System.Xml.Serialization.XmlAttributeAttribute("device")]
    public string device {
        get {
            return this.deviceField;
        }
        set {
            this.deviceField = value;
        }
    }

    [System.Xml.Serialization.XmlArrayItemAttribute("testo", IsNullable = false)]
    public testo[] contenuto {
        get {
            return this.contenutoField;
        }
        set {
            this.contenutoField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class testo {
    private string altezza_dalla_baselineField;

    private string contenutoField;

    private string id_fontField;

    private string interspazio_eventualeField;

    private string larghezzaField;

    private string xField;

    private string yField;

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string altezza_dalla_baseline {
        get {
            return this.altezza_dalla_baselineField;
        }
        set {
            this.altezza_dalla_baselineField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "NMTOKEN")]
    public string contenuto {
        get {
            return this.contenutoField;
        }
        set {
            this.contenutoField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "NCName")]
    public string id_font {
        get {
            return this.id_fontField;
        }
        set {
            this.id_fontField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string interspazio_eventuale {
        get {
            return this.interspazio_eventualeField;
        }
        set {
            this.interspazio_eventualeField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string larghezza {
        get {
            return this.larghezzaField;
        }
        set {
            this.larghezzaField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string x {
        get {
            return this.xField;
        }
        set {
            this.xField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
    public string y {
        get {
            return this.yField;
        }
        set {
            this.yField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class listaErrori {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class listaFont {

    private font[] fontField;

    [System.Xml.Serialization.XmlElementAttribute("font")]
    public font[] font {
        get {
            return this.fontField;
        }
        set {
            this.fontField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class contenuto {

    private testo[] testoField;

    [System.Xml.Serialization.XmlElementAttribute("testo")]
    public testo[] testo {
        get {
            return this.testoField;
        }
        set {
            this.testoField = value;
        }
    }
}
