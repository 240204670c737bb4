using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
   [XmlTypeAttribute(TypeName="VAR.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
   [DesignerCategory("code")]
   [DebuggerStepThrough]
   [GeneratedCode("System.Xml", "4.7.2556.0")]
   [Serializable]
   public class VAR3CONTENT : TS {
      
      private string itemField;
      
      private string typeField;
      
      private string longNameField;

      public VAR3CONTENT() {
         this.itemField = "909";
         this.typeField = "DTM";
         this.longNameField = "VAR_Effective_From_Date_Time";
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



   [XmlTypeAttribute(TypeName="VAR.2.CONTENT", Namespace="urn:hl7-org:v2xml")]
   [DesignerCategory("code")]
   [DebuggerStepThrough]
   [GeneratedCode("System.Xml", "4.7.2556.0")]
   [Serializable]
   public class VAR2CONTENT : TS {
      
      private string itemField;
      
      private string typeField;
      
      private string longNameField;

      public VAR2CONTENT() {
         this.itemField = "907";
         this.typeField = "DTM";
         this.longNameField = "VAR Date\\Time Of Event";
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
