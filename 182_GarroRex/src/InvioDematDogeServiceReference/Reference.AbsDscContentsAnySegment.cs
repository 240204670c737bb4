namespace GarroRex.InvioDematDogeServiceReference
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ABS.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ABSCONTENT
    {
        
        private ABS1CONTENT aBS1Field;
        
        private ABS2CONTENT aBS2Field;
        
        private ABS3CONTENT aBS3Field;
        
        private ABS4CONTENT aBS4Field;
        
        private ABS5CONTENT aBS5Field;
        
        private ABS6CONTENT aBS6Field;
        
        private ABS7CONTENT aBS7Field;
        
        private ABS8CONTENT aBS8Field;
        
        private ABS9CONTENT aBS9Field;
        
        private ABS10CONTENT aBS10Field;
        
        private ABS11CONTENT aBS11Field;
        
        private ABS12CONTENT aBS12Field;
        
        private ABS13CONTENT aBS13Field;
        
        private ABS14CONTENT aBS14Field;
        
        private System.Xml.XmlElement anyField;
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.1")]
        public ABS1CONTENT ABS1
        {
            get
            {
                return this.aBS1Field;
            }
            set
            {
                this.aBS1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.2")]
        public ABS2CONTENT ABS2
        {
            get
            {
                return this.aBS2Field;
            }
            set
            {
                this.aBS2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.3")]
        public ABS3CONTENT ABS3
        {
            get
            {
                return this.aBS3Field;
            }
            set
            {
                this.aBS3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.4")]
        public ABS4CONTENT ABS4
        {
            get
            {
                return this.aBS4Field;
            }
            set
            {
                this.aBS4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.5")]
        public ABS5CONTENT ABS5
        {
            get
            {
                return this.aBS5Field;
            }
            set
            {
                this.aBS5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.6")]
        public ABS6CONTENT ABS6
        {
            get
            {
                return this.aBS6Field;
            }
            set
            {
                this.aBS6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.7")]
        public ABS7CONTENT ABS7
        {
            get
            {
                return this.aBS7Field;
            }
            set
            {
                this.aBS7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.8")]
        public ABS8CONTENT ABS8
        {
            get
            {
                return this.aBS8Field;
            }
            set
            {
                this.aBS8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.9")]
        public ABS9CONTENT ABS9
        {
            get
            {
                return this.aBS9Field;
            }
            set
            {
                this.aBS9Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.10")]
        public ABS10CONTENT ABS10
        {
            get
            {
                return this.aBS10Field;
            }
            set
            {
                this.aBS10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.11")]
        public ABS11CONTENT ABS11
        {
            get
            {
                return this.aBS11Field;
            }
            set
            {
                this.aBS11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.12")]
        public ABS12CONTENT ABS12
        {
            get
            {
                return this.aBS12Field;
            }
            set
            {
                this.aBS12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.13")]
        public ABS13CONTENT ABS13
        {
            get
            {
                return this.aBS13Field;
            }
            set
            {
                this.aBS13Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ABS.14")]
        public ABS14CONTENT ABS14
        {
            get
            {
                return this.aBS14Field;
            }
            set
            {
                this.aBS14Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ABS.10.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ABS10CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ABS.12.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ABS12CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ABS.14.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ABS14CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="DSC.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DSC2CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="anyHL7Segment.TYPE", Namespace="urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class anyHL7SegmentTYPE {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("RQ1", typeof(RQ1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PDC", typeof(PDCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PEO", typeof(PEOCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PRB", typeof(PRBCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PDA", typeof(PDACONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RXE", typeof(RXECONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PD1", typeof(PD1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ROL", typeof(ROLCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("QRD", typeof(QRDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PCR", typeof(PCRCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RQD", typeof(RQDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RXC", typeof(RXCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PES", typeof(PESCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RXD", typeof(RXDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PID", typeof(PIDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("QID", typeof(QIDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RXA", typeof(RXACONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PR1", typeof(PR1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PRA", typeof(PRACONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("QPD", typeof(QPDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("QAK", typeof(QAKCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PV2", typeof(PV2CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("QRF", typeof(QRFCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RGS", typeof(RGSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RF1", typeof(RF1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RMI", typeof(RMICONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PTH", typeof(PTHCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OM6", typeof(OM6CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RCP", typeof(RCPCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RDF", typeof(RDFCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OM4", typeof(OM4CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PSH", typeof(PSHCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OM5", typeof(OM5CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RDT", typeof(RDTCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PRD", typeof(PRDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ORG", typeof(ORGCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OM1", typeof(OM1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OVR", typeof(OVRCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PRC", typeof(PRCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("QRI", typeof(QRICONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OM2", typeof(OM2CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OM3", typeof(OM3CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("PV1", typeof(PV1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ORC", typeof(ORCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OM7", typeof(OM7CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("BTS", typeof(BTSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("SFT", typeof(SFTCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("URS", typeof(URSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("BPX", typeof(BPXCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("FAC", typeof(FACCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("BLG", typeof(BLGCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("BPO", typeof(BPOCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("SID", typeof(SIDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CM0", typeof(CM0CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("LCH", typeof(LCHCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("LCC", typeof(LCCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CER", typeof(CERCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("LDP", typeof(LDPCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("BTX", typeof(BTXCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CDM", typeof(CDMCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("LOC", typeof(LOCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("MFE", typeof(MFECONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("EQL", typeof(EQLCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("AIS", typeof(AISCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("SAC", typeof(SACCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("AIL", typeof(AILCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("AIP", typeof(AIPCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("VAR", typeof(VARCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("AL1", typeof(AL1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("AUT", typeof(AUTCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("BHS", typeof(BHSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("BLC", typeof(BLCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ARQ", typeof(ARQCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("APR", typeof(APRCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("LRL", typeof(LRLCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("SCH", typeof(SCHCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("SPM", typeof(SPMCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("DRG", typeof(DRGCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("DSC", typeof(DSCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("DSP", typeof(DSPCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ERQ", typeof(ERQCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("SPR", typeof(SPRCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("STF", typeof(STFCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("TCC", typeof(TCCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("TQ2", typeof(TQ2CONTENT1))]
        [System.Xml.Serialization.XmlElementAttribute("EDU", typeof(EDUCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("EQU", typeof(EQUCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("EQP", typeof(EQPCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ECR", typeof(ECRCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("TCD", typeof(TCDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("TQ1", typeof(TQ1CONTENT1))]
        [System.Xml.Serialization.XmlElementAttribute("ECD", typeof(ECDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("DG1", typeof(DG1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CON", typeof(CONCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("EVN", typeof(EVNCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ERR", typeof(ERRCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CNS", typeof(CNSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("LAN", typeof(LANCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CM1", typeof(CM1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CM2", typeof(CM2CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CSP", typeof(CSPCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("IPC", typeof(IPCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CTI", typeof(CTICONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("DB1", typeof(DB1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ISD", typeof(ISDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CSR", typeof(CSRCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CSS", typeof(CSSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("CTD", typeof(CTDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("AIG", typeof(AIGCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("UB1", typeof(UB1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("NPU", typeof(NPUCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RXO", typeof(RXOCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("URD", typeof(URDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("FTS", typeof(FTSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("NK1", typeof(NK1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("FT1", typeof(FT1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("GT1", typeof(GT1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("NCK", typeof(NCKCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("NDS", typeof(NDSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RXR", typeof(RXRCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OBX", typeof(OBXCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("OBR", typeof(OBRCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ODS", typeof(ODSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ODT", typeof(ODTCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("GOL", typeof(GOLCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("NTE", typeof(NTECONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("RXG", typeof(RXGCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("UB2", typeof(UB2CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("NSC", typeof(NSCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("GP1", typeof(GP1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("GP2", typeof(GP2CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("MRG", typeof(MRGCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("VTQ", typeof(VTQCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("MSA", typeof(MSACONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("MFI", typeof(MFICONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("AFF", typeof(AFFCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ADD", typeof(ADDCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("MFA", typeof(MFACONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("INV", typeof(INVCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ACC", typeof(ACCCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("MSH", typeof(MSHCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("NST", typeof(NSTCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("IIM", typeof(IIMCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("FHS", typeof(FHSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("IAM", typeof(IAMCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("IN1", typeof(IN1CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("IN3", typeof(IN3CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("ABS", typeof(ABSCONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("IN2", typeof(IN2CONTENT))]
        [System.Xml.Serialization.XmlElementAttribute("TXA", typeof(TXACONTENT))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
