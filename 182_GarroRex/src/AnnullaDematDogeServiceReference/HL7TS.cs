using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
   [Serializable]
   [DebuggerStepThrough]
   [GeneratedCode("System.Xml", "4.7.2556.0")]
   [DesignerCategory("code")]
   [XmlType(Namespace="urn:hl7-org:v2xml")]
   [XmlInclude(typeof(PID33CONTENT))]
   [XmlInclude(typeof(ORC9CONTENT))]
   [XmlInclude(typeof(FT15CONTENT))]
   [XmlInclude(typeof(MFI5CONTENT))]
   [XmlInclude(typeof(CSS2CONTENT))]
   [XmlInclude(typeof(IAM20CONTENT))]
   [XmlInclude(typeof(PID29CONTENT))]
   [XmlInclude(typeof(DRG2CONTENT))]
   [XmlInclude(typeof(CON15CONTENT))]
   [XmlInclude(typeof(TQ5CONTENT))]
   [XmlInclude(typeof(DLD2CONTENT))]
   [XmlInclude(typeof(RMI2CONTENT))]
   [XmlInclude(typeof(TQ18CONTENT))]
   [XmlInclude(typeof(TQ17CONTENT))]
   [XmlInclude(typeof(TQ4CONTENT))]
   [XmlInclude(typeof(MFI4CONTENT))]
   [XmlInclude(typeof(MFE3CONTENT))]
   [XmlInclude(typeof(MFA3CONTENT))]
   [XmlInclude(typeof(PRB16CONTENT))]
   [XmlInclude(typeof(PRB2CONTENT))]
   [XmlInclude(typeof(PRB8CONTENT))]
   [XmlInclude(typeof(PRB9CONTENT))]
   [XmlInclude(typeof(PRB7CONTENT))]
   [XmlInclude(typeof(PCR5CONTENT))]
   [XmlInclude(typeof(PCR6CONTENT))]
   [XmlInclude(typeof(CSR15CONTENT))]
   [XmlInclude(typeof(CSR11CONTENT))]
   [XmlInclude(typeof(CSR9CONTENT))]
   [XmlInclude(typeof(CSR6CONTENT))]
   [XmlInclude(typeof(CSP3CONTENT))]
   [XmlInclude(typeof(PRC11CONTENT))]
   [XmlInclude(typeof(CSP2CONTENT))]
   [XmlInclude(typeof(PRC12CONTENT))]
   [XmlInclude(typeof(TXA6CONTENT))]
   [XmlInclude(typeof(CON12CONTENT))]
   [XmlInclude(typeof(CON13CONTENT))]
   [XmlInclude(typeof(TXA4CONTENT))]
   [XmlInclude(typeof(RXA3CONTENT))]
   [XmlInclude(typeof(RXA4CONTENT))]
   [XmlInclude(typeof(RXA16CONTENT))]
   [XmlInclude(typeof(PRB15CONTENT))]
   [XmlInclude(typeof(RXA22CONTENT))]
   [XmlInclude(typeof(VAR3CONTENT))]
   [XmlInclude(typeof(VAR2CONTENT))]
   [XmlInclude(typeof(TXA7CONTENT))]
   [XmlInclude(typeof(DR1CONTENT))]
   [XmlInclude(typeof(DIN1CONTENT))]
   [XmlInclude(typeof(DR2CONTENT))]
   [XmlInclude(typeof(XCN19CONTENT))]
   [XmlInclude(typeof(XAD14CONTENT))]
   [XmlInclude(typeof(XAD13CONTENT))]
   [XmlInclude(typeof(QRF2CONTENT))]
   [XmlInclude(typeof(QRF3CONTENT))]
   [XmlInclude(typeof(RCP4CONTENT))]
   [XmlInclude(typeof(PV248CONTENT))]
   [XmlInclude(typeof(QRD1CONTENT))]
   [XmlInclude(typeof(QRD6CONTENT))]
   [XmlInclude(typeof(PID7CONTENT))]
   [XmlInclude(typeof(PR15CONTENT))]
   [XmlInclude(typeof(RF17CONTENT))]
   [XmlInclude(typeof(RF18CONTENT))]
   [XmlInclude(typeof(RF19CONTENT))]
   [XmlInclude(typeof(STF31CONTENT))]
   [XmlInclude(typeof(SAC7CONTENT))]
   [XmlInclude(typeof(SFT6CONTENT))]
   [XmlInclude(typeof(STF6CONTENT))]
   [XmlInclude(typeof(SPM19CONTENT))]
   [XmlInclude(typeof(SPM18CONTENT))]
   [XmlInclude(typeof(PPN15CONTENT))]
   [XmlInclude(typeof(PPN21CONTENT))]
   [XmlInclude(typeof(PPN20CONTENT))]
   [XmlInclude(typeof(PTH4CONTENT))]
   [XmlInclude(typeof(PTH6CONTENT))]
   [XmlInclude(typeof(PV29CONTENT))]
   [XmlInclude(typeof(PV28CONTENT))]
   [XmlInclude(typeof(PV233CONTENT))]
   [XmlInclude(typeof(PV247CONTENT))]
   [XmlInclude(typeof(PV144CONTENT))]
   [XmlInclude(typeof(PV145CONTENT))]
   [XmlInclude(typeof(GT18CONTENT))]
   [XmlInclude(typeof(GT124CONTENT))]
   [XmlInclude(typeof(CON14CONTENT))]
   [XmlInclude(typeof(LDP7CONTENT))]
   [XmlInclude(typeof(LDP8CONTENT))]
   [XmlInclude(typeof(MSH7CONTENT))]
   [XmlInclude(typeof(ICD3CONTENT))]
   [XmlInclude(typeof(NDL3CONTENT))]
   [XmlInclude(typeof(RXD3CONTENT))]
   [XmlInclude(typeof(RXD19CONTENT))]
   [XmlInclude(typeof(AIP6CONTENT))]
   [XmlInclude(typeof(AIS4CONTENT))]
   [XmlInclude(typeof(CER23CONTENT))]
   [XmlInclude(typeof(CER24CONTENT))]
   [XmlInclude(typeof(CER25CONTENT))]
   [XmlInclude(typeof(CER26CONTENT))]
   [XmlInclude(typeof(CER27CONTENT))]
   [XmlInclude(typeof(CER28CONTENT))]
   [XmlInclude(typeof(CER29CONTENT))]
   [XmlInclude(typeof(IN37CONTENT))]
   [XmlInclude(typeof(IN36CONTENT))]
   [XmlInclude(typeof(EQP3CONTENT))]
   [XmlInclude(typeof(EQP4CONTENT))]
   [XmlInclude(typeof(EQU2CONTENT))]
   [XmlInclude(typeof(FHS7CONTENT))]
   [XmlInclude(typeof(GOL2CONTENT))]
   [XmlInclude(typeof(GOL7CONTENT))]
   [XmlInclude(typeof(GOL8CONTENT))]
   [XmlInclude(typeof(GOL12CONTENT))]
   [XmlInclude(typeof(GOL13CONTENT))]
   [XmlInclude(typeof(GOL14CONTENT))]
   [XmlInclude(typeof(IIM4CONTENT))]
   [XmlInclude(typeof(IIM7CONTENT))]
   [XmlInclude(typeof(IIM11CONTENT))]
   [XmlInclude(typeof(IN118CONTENT))]
   [XmlInclude(typeof(IN129CONTENT))]
   [XmlInclude(typeof(IN313CONTENT))]
    [XmlInclude(typeof(INV12CONTENT))]
    [XmlInclude(typeof(INV13CONTENT))]
   [XmlInclude(typeof(OBR6CONTENT))]
   [XmlInclude(typeof(OBR7CONTENT))]
   [XmlInclude(typeof(OBX19CONTENT))]
   [XmlInclude(typeof(OBR8CONTENT))]
   [XmlInclude(typeof(OM121CONTENT))]
   [XmlInclude(typeof(BPO10CONTENT))]
   [XmlInclude(typeof(BPO7CONTENT))]
   [XmlInclude(typeof(OM77CONTENT))]
   [XmlInclude(typeof(OM122CONTENT))]
   [XmlInclude(typeof(OM76CONTENT))]
   [XmlInclude(typeof(BPX4CONTENT))]
   [XmlInclude(typeof(OBR36CONTENT))]
   [XmlInclude(typeof(BTX17CONTENT))]
   [XmlInclude(typeof(OBR22CONTENT))]
   [XmlInclude(typeof(OBR14CONTENT))]
   [XmlInclude(typeof(OBX12CONTENT))]
   [XmlInclude(typeof(BTX13CONTENT))]
   [XmlInclude(typeof(BPX13CONTENT))]
   [XmlInclude(typeof(OBX14CONTENT))]
   [XmlInclude(typeof(BTX16CONTENT))]
   [XmlInclude(typeof(BHS7CONTENT))]
   [XmlInclude(typeof(XPN13CONTENT))]
   [XmlInclude(typeof(ABS4CONTENT))]
   [XmlInclude(typeof(XCN20CONTENT))]
   [XmlInclude(typeof(XPN12CONTENT))]
   [XmlInclude(typeof(PCR8CONTENT))]
   [XmlInclude(typeof(PCR7CONTENT))]
   [XmlInclude(typeof(PDA4CONTENT))]
   [XmlInclude(typeof(PCR18CONTENT))]
   [XmlInclude(typeof(PDC14CONTENT))]
   [XmlInclude(typeof(PEO24CONTENT))]
   [XmlInclude(typeof(PEO6CONTENT))]
   [XmlInclude(typeof(PES10CONTENT))]
   [XmlInclude(typeof(PES9CONTENT))]
   [XmlInclude(typeof(PEO3CONTENT))]
   [XmlInclude(typeof(PDC15CONTENT))]
   [XmlInclude(typeof(PEO5CONTENT))]
   [XmlInclude(typeof(PEO4CONTENT))]
   [XmlInclude(typeof(AUT5CONTENT))]
   [XmlInclude(typeof(AUT4CONTENT))]
   [XmlInclude(typeof(OM713CONTENT))]
   [XmlInclude(typeof(AUT10CONTENT))]
   [XmlInclude(typeof(OM719CONTENT))]
   [XmlInclude(typeof(OM714CONTENT))]
   [XmlInclude(typeof(AIG8CONTENT))]
   [XmlInclude(typeof(AIL6CONTENT))]
   [XmlInclude(typeof(ABS7CONTENT))]
   [XmlInclude(typeof(ACC1CONTENT))]
   [XmlInclude(typeof(ORC27CONTENT))]
   [XmlInclude(typeof(ORC15CONTENT))]
   [XmlInclude(typeof(NST5CONTENT))]
   [XmlInclude(typeof(ECR2CONTENT))]
   [XmlInclude(typeof(IAM13CONTENT))]
   [XmlInclude(typeof(DG119CONTENT))]
   [XmlInclude(typeof(DG15CONTENT))]
   [XmlInclude(typeof(EVN6CONTENT))]
   [XmlInclude(typeof(EVN3CONTENT))]
   [XmlInclude(typeof(EVN2CONTENT))]
   [XmlInclude(typeof(GOL19CONTENT))]
   [XmlInclude(typeof(CNS4CONTENT))]
   [XmlInclude(typeof(CNS3CONTENT))]
   [XmlInclude(typeof(NCK1CONTENT))]
   [XmlInclude(typeof(NDS2CONTENT))]
   [XmlInclude(typeof(NK116CONTENT))]
   [XmlInclude(typeof(NST4CONTENT))]
   [XmlInclude(typeof(ROL6CONTENT))]
   [XmlInclude(typeof(ROL5CONTENT))]
   [XmlInclude(typeof(FC2CONTENT))]
   [XmlInclude(typeof(RXE32CONTENT))]
   [XmlInclude(typeof(RXG20CONTENT))]
   [XmlInclude(typeof(NDL2CONTENT))]
   [XmlInclude(typeof(RXE18CONTENT))]
   [XmlInclude(typeof(URD1CONTENT))]
   [XmlInclude(typeof(URS2CONTENT))]
   [XmlInclude(typeof(PSH3CONTENT))]
   [XmlInclude(typeof(PSH4CONTENT))]
   [XmlInclude(typeof(PRD8CONTENT))]
   [XmlInclude(typeof(PRD9CONTENT))]
   [XmlInclude(typeof(PSH5CONTENT))]
   [XmlInclude(typeof(URS3CONTENT))]
   [XmlInclude(typeof(CCD2CONTENT))]
   [XmlInclude(typeof(TXA8CONTENT))]
   public class TS {
      
      private TS1CONTENT tS1Field;
      
      private TS2CONTENT tS2Field;
      
      [XmlElement("TS.1")]
      public TS1CONTENT TS1 {
         get {
            return this.tS1Field;
         }
         set {
            this.tS1Field = value;
         }
      }
      
      [XmlElement("TS.2")]
      public TS2CONTENT TS2 {
         get {
            return this.tS2Field;
         }
         set {
            this.tS2Field = value;
         }
      }
   }
   [Serializable]
   [DebuggerStepThrough]
   [GeneratedCode("System.Xml", "4.7.2556.0")]
   [DesignerCategory("code")]
   [XmlType(TypeName="TS.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
   public class TS1CONTENT {
      
      private string typeField;
      
      private string longNameField;
      
      private string valueField;

      public TS1CONTENT() {
         this.typeField = "DT";
         this.longNameField = "Time Stamp";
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
      
      [XmlTextAttribute()]
      public string Value {
         get {
            return this.valueField;
         }
         set {
            this.valueField = value;
         }
      }
   }
   
   
   [Serializable]
   [DebuggerStepThrough]
   [GeneratedCode("System.Xml", "4.7.2556.0")]
   [DesignerCategory("code")]
   [XmlType(TypeName="TS.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
   public class TS2CONTENT {
      
      private string typeField;
      
      private string tableField;
      
      private string longNameField;
      
      private string valueField;

      public TS2CONTENT() {
         this.typeField = "HL7";
         this.tableField = "0005";
         this.longNameField = "Degree of Precision";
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
      public string Table {
         get {
            return this.tableField;
         }
         set {
            this.tableField = value;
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
      
      [XmlTextAttribute()]
      public string Value {
         get {
            return this.valueField;
         }
         set {
            this.valueField = value;
         }
      }
   }
   

}
