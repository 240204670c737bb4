using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
   [XmlTypeAttribute(TypeName="URS.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
   [DesignerCategory("code")]
   [DebuggerStepThrough]
   [GeneratedCode("System.Xml", "4.7.2556.0")]
   [Serializable]
   public class URS3CONTENT : TS {
      
      private string itemField;
      
      private string typeField;
      
      private string longNameField;

      public URS3CONTENT() {
         this.itemField = "326";
         this.typeField = "DTM";
         this.longNameField = "URS Until Date/Time";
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

   [XmlTypeAttribute(TypeName="URS.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
   [DesignerCategory("code")]
   [DebuggerStepThrough]
   [GeneratedCode("System.Xml", "4.7.2556.0")]
   [Serializable]
   public class URS2CONTENT : TS {
      
      private string itemField;
      
      private string typeField;
      
      private string longNameField;

      public URS2CONTENT() {
         this.itemField = "325";
         this.typeField = "DTM";
         this.longNameField = "URS Return Date/Time";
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



   [XmlTypeAttribute(TypeName="URD.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
   [DesignerCategory("code")]
   [DebuggerStepThrough]
   [GeneratedCode("System.Xml", "4.7.2556.0")]
   [Serializable]
   public class URD1CONTENT : TS {
      
      private string itemField;
      
      private string typeField;
      
      private string longNameField;

      public URD1CONTENT() {
         this.itemField = "321";
         this.typeField = "DTM";
         this.longNameField = "URD Start Date/Time";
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
