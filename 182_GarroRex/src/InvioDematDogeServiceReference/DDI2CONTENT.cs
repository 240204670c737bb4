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
    [XmlTypeAttribute(TypeName="DDI.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class DDI2CONTENT : MO1 {
        
        private string typeField;
        
        private string longNameField;
        
        public DDI2CONTENT() {
            this.typeField = "MO";
            this.longNameField = "Insurer\'s Amount";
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
