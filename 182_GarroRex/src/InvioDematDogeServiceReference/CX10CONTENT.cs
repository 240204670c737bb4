namespace GarroRex.InvioDematDogeServiceReference {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="CX.10.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class CX10CONTENT : CWE {
        
        private string typeField;
        
        private string longNameField;

        public CX10CONTENT() 
        {
            this.typeField = "ID";
            this.longNameField = "Assigning_Jurisdiction";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }
    }
}
