using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference {
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(DDI2CONTENT))]
    [XmlIncludeAttribute(typeof(CP1CONTENT))]
    [XmlIncludeAttribute(typeof(PRC9CONTENT))]
    [XmlIncludeAttribute(typeof(PRC17CONTENT))]
    [XmlIncludeAttribute(typeof(UVC2CONTENT))]
    [XmlIncludeAttribute(typeof(MOC1CONTENT))]
    [XmlIncludeAttribute(typeof(IIM10CONTENT))]
    [XmlIncludeAttribute(typeof(PRC10CONTENT))]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(TypeName="MO", Namespace="urn:hl7-org:v2xml")]
    public class MO1 {
        
        private MO1CONTENT mO11Field;
        
        private MO2CONTENT mO2Field;
        
        [XmlElementAttribute("MO.1")]
        public MO1CONTENT MO11 {
            get {
                return this.mO11Field;
            }
            set {
                this.mO11Field = value;
            }
        }
        
        [XmlElementAttribute("MO.2")]
        public MO2CONTENT MO2 {
            get {
                return this.mO2Field;
            }
            set {
                this.mO2Field = value;
            }
        }
    }
}
