#pragma warning disable 1591

namespace GarroRex.InvioDematDogeServiceReference {
      
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TS.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class TS1CONTENT {
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        public TS1CONTENT() {
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TS", Namespace="urn:hl7-org:v2xml")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FHS7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCD2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(URS3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VAR2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VAR3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(URD1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(URS2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XAD13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PPN20CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PPN15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NDL3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PPN21CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID33CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRB7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRD9CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PSH3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID29CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PSH4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PTH4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PSH5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRD8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRB8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRB2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRB15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRB9CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PR15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRC12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRB16CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRC11CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PCR8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PCR7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PCR18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PDC14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PDA4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC9CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ORC27CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PCR6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PCR5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PEO24CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM719CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PES9CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PID7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PES10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PEO3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PDC15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PEO4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PEO6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PEO5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PTH6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXE32CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXE18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAC7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXG20CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXD19CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXA16CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXA4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXD3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXA22CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ17CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(STF31CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SPM18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SFT6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(STF6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SPM19CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RXA3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV248CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV247CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QRD6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QRD1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV233CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV145CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV144CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV29CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PV28CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RMI2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RF19CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ROL6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ROL5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RF18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QRF3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QRF2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RF17CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RCP4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CON15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CON14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CON13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSP3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSP2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CER29CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CER28CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CER27CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CON12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CNS4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CNS3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR9CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EQP4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EQP3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ECR2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVN3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVN2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EQU2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSS2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSR11CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DRG2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DG119CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DG15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CER26CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AIL6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AIG8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ACC1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AUT4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AIS4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AIP6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XPN12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XCN20CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XCN19CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABS7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABS4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XPN13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AUT5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BTX17CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BTX16CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BTX13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CER25CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CER24CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CER23CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPO7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BHS7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AUT10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPX13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPX4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPO10CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NST4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NK116CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NDS2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NST5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MFI4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MFE3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MFA3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NCK1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MSH7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MFI5CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM76CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM122CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM121CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM714CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM713CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OM77CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR36CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR22CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBR14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBX19CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBX14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OBX12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LDP8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GT124CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GT18CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL19CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FT15CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XAD14CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVN6CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL8CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GOL2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IAM13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN313CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN37CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN36CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LDP7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(INV13CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(INV12CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IIM7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IIM4CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IAM20CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN129CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IN118CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IIM11CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TXA7CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DR2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DR1CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DLD2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NDL2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ICD3CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FC2CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DIN1CONTENT))]
    public class TS1 {
        
        private TS1CONTENT tS11Field;

        private TS2CONTENT tS2Field;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TS.1")]
        public TS1CONTENT TS11 {
            get {
                return this.tS11Field;
            }
            set {
                this.tS11Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TS.2")]
        public TS2CONTENT TS2 {
            get {
                return this.tS2Field;
            }
            set {
                this.tS2Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TS.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class TS2CONTENT {
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public TS2CONTENT() {
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="VAR.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class VAR3CONTENT : TS1 {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="VAR.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class VAR2CONTENT : TS1 {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="URS.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class URS3CONTENT : TS1 {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="URS.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class URS2CONTENT : TS1 {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="URD.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class URD1CONTENT : TS1 {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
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

#pragma warning restore 1591
