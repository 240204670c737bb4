using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference {
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(DG113CONTENT))]
    [XmlIncludeAttribute(typeof(DRG7CONTENT))]
    [XmlIncludeAttribute(typeof(AUT7CONTENT))]
    [XmlIncludeAttribute(typeof(GP211CONTENT))]
    [XmlIncludeAttribute(typeof(GP23CONTENT))]
    [XmlIncludeAttribute(typeof(PRC5CONTENT))]
    [XmlIncludeAttribute(typeof(IN141CONTENT))]
    [XmlIncludeAttribute(typeof(IN140CONTENT))]
    [XmlIncludeAttribute(typeof(IN138CONTENT))]
    [XmlIncludeAttribute(typeof(IN137CONTENT))]
    [XmlIncludeAttribute(typeof(GP213CONTENT))]
    [XmlIncludeAttribute(typeof(GT127CONTENT))]
    [XmlIncludeAttribute(typeof(FT112CONTENT))]
    [XmlIncludeAttribute(typeof(FT111CONTENT))]
    [XmlIncludeAttribute(typeof(FT115CONTENT))]
    [XmlIncludeAttribute(typeof(GP15CONTENT))]
    [XmlIncludeAttribute(typeof(FT122CONTENT))]
    [XmlIncludeAttribute(typeof(DRG9CONTENT))]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    public class CP {
        
        private CP1CONTENT cP1Field;
        
        private CP2CONTENT cP2Field;
        
        private CP3CONTENT cP3Field;
        
        private CP4CONTENT cP4Field;
        
        private CP5CONTENT cP5Field;
        
        private CP6CONTENT cP6Field;
        
        [XmlElementAttribute("CP.1")]
        public CP1CONTENT CP1 {
            get {
                return this.cP1Field;
            }
            set {
                this.cP1Field = value;
            }
        }
        
        [XmlElementAttribute("CP.2")]
        public CP2CONTENT CP2 {
            get {
                return this.cP2Field;
            }
            set {
                this.cP2Field = value;
            }
        }
        
        [XmlElementAttribute("CP.3")]
        public CP3CONTENT CP3 {
            get {
                return this.cP3Field;
            }
            set {
                this.cP3Field = value;
            }
        }
        
        [XmlElementAttribute("CP.4")]
        public CP4CONTENT CP4 {
            get {
                return this.cP4Field;
            }
            set {
                this.cP4Field = value;
            }
        }
        
        [XmlElementAttribute("CP.5")]
        public CP5CONTENT CP5 {
            get {
                return this.cP5Field;
            }
            set {
                this.cP5Field = value;
            }
        }
        
        [XmlElementAttribute("CP.6")]
        public CP6CONTENT CP6 {
            get {
                return this.cP6Field;
            }
            set {
                this.cP6Field = value;
            }
        }
    }
}
