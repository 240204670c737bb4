namespace GarroRex.InvioDematDogeServiceReference {
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SFT5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM74CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OVR3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ110CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ED5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JCC3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ111CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ECR3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ECD5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ERR7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM16CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ERR8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSP5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RFR7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRL3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SPS3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSP3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM132CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM48CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM43CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM49CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM62CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM412CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM25CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM137CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM135CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM139CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM144CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM141CONTENT))]
    [XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    public class TX {
        
        private escapeType[] escapeField;
        
        private string[] textField;

        /// <remarks/>
        [XmlElementAttribute("escape", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public escapeType[] escape
        {
            get
            {
                return this.escapeField;
            }
            set
            {
                this.escapeField = value;
            }
        }

        /// <remarks/>
        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    public class escapeType {
        
        private string v;
        
        private string valueField;
        
        /// <remarks/>
        [XmlAttributeAttribute()]

        public string V
        {
            get
            {
                return this.v;
            }
            set
            {
                this.v = value;
            }
        }

        /// <remarks/>
        [XmlTextAttribute()]

        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
