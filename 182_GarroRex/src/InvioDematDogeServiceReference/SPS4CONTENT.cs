namespace GarroRex.InvioDematDogeServiceReference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName="SPS.4.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class SPS4CONTENT : CWE {
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;

        public SPS4CONTENT() 
        {
            this.typeField = "IS";
            this.tableField = "0250";
            this.longNameField = "Co_Pay_Indicator";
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
        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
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
