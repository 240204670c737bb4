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
    [XmlTypeAttribute(TypeName="ERR.7.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class ERR7CONTENT : TX {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;

        public ERR7CONTENT() 
        {
            this.Item = "<Item>";
            this.Type = "TX";
            this.LongName = "Human_Readable_Check_Message";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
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
