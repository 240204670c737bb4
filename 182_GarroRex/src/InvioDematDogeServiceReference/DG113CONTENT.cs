using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference {
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(TypeName="DG1.13.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class DG113CONTENT : CP {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public DG113CONTENT() {
            this.itemField = "13";
            this.typeField = "CP";
            this.longNameField = "Base Charge/Price/Cost/Amount";
        }
        
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
}
