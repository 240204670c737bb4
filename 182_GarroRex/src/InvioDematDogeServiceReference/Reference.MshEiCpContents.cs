namespace GarroRex.InvioDematDogeServiceReference {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MSH.13.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class MSH13CONTENT {
        
        private string ItemField;
        
        private string TypeField;
        
        private string LongNameField;
        private string ValueField;
        public MSH13CONTENT() {
            this.ItemField = "20";
            this.TypeField = "ID";
            this.LongNameField = "Version ID";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MSH.14.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class MSH14CONTENT {
        private string ItemField;
        
        private string TypeField;
        
        private string LongNameField;
        private string ValueField;
        public MSH14CONTENT() {
            this.ItemField = "1549";
            this.TypeField = "NM";
            this.LongNameField = "Continuation Pointer";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MSH.15.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class MSH15CONTENT {
        
        private string ItemField;
        
        private string TypeField;
        
        private string TableField;
        
        private string LongNameField;
        private string ValueField;
        public MSH15CONTENT() {
            this.ItemField = "1550";
            this.TypeField = "ID";
            this.TableField = "TABLE_ID";
            this.LongNameField = "Accept Acknowledgment Type";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.TableField;
            }
            set {
                this.TableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MSH.16.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class MSH16CONTENT {
        
        private string ItemField;
        
        private string TypeField;
        
        private string TableField;
        
        private string LongNameField;
        private string ValueField;
        public MSH16CONTENT() {
            this.ItemField = "1551";
            this.TypeField = "ID";
            this.TableField = "TABLE_ID";
            this.LongNameField = "Application Acknowledgment Type";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.TableField;
            }
            set {
                this.TableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MSH.17.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class MSH17CONTENT {
        
        private string ItemField;
        
        private string TypeField;
        
        private string TableField;
        
        private string LongNameField;
        
        private string ValueField;
        public MSH17CONTENT() {
            this.ItemField = "ITEM_ID";
            this.TypeField = "TYPE_ID";
            this.TableField = "TABLE_ID";
            this.LongNameField = "LONG_NAME";
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.TableField;
            }
            set {
                this.TableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MSH.18.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class MSH18CONTENT {
        private string ItemField;
        
        private string TypeField;
        
        private string TableField;
        
        private string LongNameField;
        private string ValueField;
        public MSH18CONTENT() {
            this.ItemField = "2";
            this.TypeField = "ID";
            this.TableField = "TABLE_ID";
            this.LongNameField = "Character Set";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.TableField;
            }
            set {
                this.TableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MSH.20.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class MSH20CONTENT {
        private string ItemField;
        
        private string TypeField;
        
        private string TableField;
        
        private string LongNameField;
        private string ValueField;
        public MSH20CONTENT() {
            this.ItemField = "1552";
            this.TypeField = "ID";
            this.TableField = "TABLE_ID";
            this.LongNameField = "Country Code";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.TableField;
            }
            set {
                this.TableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MSH.21.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class MSH21CONTENT : EI {
        
        private string ItemField;
        
        private string TypeField;
        
        private string LongNameField;
        public MSH21CONTENT() {
            this.ItemField = "1598";
            this.TypeField = "EI";
            this.LongNameField = "Principal Language Of Message";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MSH21CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ25CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ24CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPX5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AUT6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ23CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ22CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PR119CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBX18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RF111CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ROL1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RF16CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRB4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRB5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PTH3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPC4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPC7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LCH3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPC1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPC2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPC3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PES5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LRL3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ25CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ24CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VAR1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ23CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH23CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH24CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TCC2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH27CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCH26CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CM03CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CM02CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CON4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPX17CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPX10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BTX7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BTX2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FT123CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IAM7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DG120CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CTI1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAC1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EQU1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EIP2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EIP1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PL10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PIP5CONTENT))]
    public class EI {
        
        private EI1CONTENT eI1Field;
        
        private EI2CONTENT eI2Field;
        
        private EI3CONTENT eI3Field;
        
        private EI4CONTENT eI4Field;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EI.1")]
        public EI1CONTENT EI1 {
            get {
                return this.eI1Field;
            }
            set {
                this.eI1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EI.2")]
        public EI2CONTENT EI2 {
            get {
                return this.eI2Field;
            }
            set {
                this.eI2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EI.3")]
        public EI3CONTENT EI3 {
            get {
                return this.eI3Field;
            }
            set {
                this.eI3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EI.4")]
        public EI4CONTENT EI4 {
            get {
                return this.eI4Field;
            }
            set {
                this.eI4Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="EI.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class EI1CONTENT {
        private string TypeField;
        
        private string LongNameField;
        private string ValueField;
        public EI1CONTENT() {
            this.TypeField = "IS";
            this.LongNameField = "Entity Identifier";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="EI.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class EI2CONTENT {
        private string TypeField;
        
        private string TableField;
        
        private string LongNameField;
        private string ValueField;
        public EI2CONTENT() {
            this.TypeField = "ST";
            this.TableField = "TABLE_ID";
            this.LongNameField = "Namespace ID";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.TableField;
            }
            set {
                this.TableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CP.5.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class CP5CONTENT : CE1 {
        private string TypeField;

        private string LongNameField;

        public CP5CONTENT() {
            this.TypeField = "CP";
            this.LongNameField = "Composite price";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
    }
}
