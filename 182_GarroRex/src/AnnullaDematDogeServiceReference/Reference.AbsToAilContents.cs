using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference {
    /// <remarks/>
    [XmlTypeAttribute(TypeName = "AIL.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class AIL5CONTENT : CE {
        string itemField;

        string typeField;

        string longNameField;

        public AIL5CONTENT() {
            itemField = "Location";
            typeField = "CL";
            longNameField = "0350";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "AIG.14.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class AIG14CONTENT : CE {
        string itemField;

        string typeField;

        string tableField;

        string longNameField;

        public AIG14CONTENT() {
            itemField = "Provider";
            typeField = "CL";
            tableField = "0379";
            longNameField = "Healthcare Professionals";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "AIG.12.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class AIG12CONTENT : CE {
        string itemField;

        string typeField;

        string longNameField;

        public AIG12CONTENT() {
            itemField = "Action Code";
            typeField = "CL";
            longNameField = "0206";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "AIG.10.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class AIG10CONTENT : CE {
        string itemField;

        string typeField;

        string longNameField;

        public AIG10CONTENT() {
            itemField = "Resource Service ID";
            typeField = "CL";
            longNameField = "0205";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "AIG.7.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class AIG7CONTENT : CE {
        string itemField;

        string typeField;

        string longNameField;

        public AIG7CONTENT() {
            itemField = "Duration";
            typeField = "CL";
            longNameField = "0353";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "AIG.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class AIG5CONTENT : CE {
        string itemField;

        string typeField;

        string longNameField;

        public AIG5CONTENT() {
            itemField = "Resource Group ID";
            typeField = "CL";
            longNameField = "0203";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "AIG.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class AIG4CONTENT : CE {
        string itemField;

        string typeField;

        string longNameField;

        public AIG4CONTENT() {
            itemField = "Segment Action Code ";
            typeField = "CL";
            longNameField = "0206";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "AIG.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class AIG3CONTENT : CE {
        string itemField;

        string typeField;

        string longNameField;

        public AIG3CONTENT() {
            itemField = "Universal Service ID";
            typeField = "CE";
            longNameField = "0205";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "ACC.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class ACC4CONTENT : CE {
        string itemField;

        string typeField;

        string tableField;

        string longNameField;

        public ACC4CONTENT() {
            itemField = "Accident Code";
            typeField = "CE";
            tableField = "0205";
            longNameField = "Accident Code";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "ACC.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class ACC2CONTENT : CE {
        string itemField;

        string typeField;

        string tableField;

        string longNameField;

        public ACC2CONTENT() {
            itemField = "Time of Accident";
            typeField = "TS";
            tableField = "0204";
            longNameField = "Time of Accident";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "ABS.13.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class ABS13CONTENT : CE {
        string itemField;

        string typeField;

        string tableField;

        string longNameField;

        public ABS13CONTENT() {
            itemField = "Admission Source";
            typeField = "CE";
            tableField = "0023";
            longNameField = "Admission Source";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "ABS.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class ABS11CONTENT : CE {
        string itemField;

        string typeField;

        string tableField;

        string longNameField;

        public ABS11CONTENT() {
            itemField = "Date/Time of Discharge";
            typeField = "TS";
            tableField = "0336";
            longNameField = "Date/Time of Discharge";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "ABS.9.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class ABS9CONTENT : CE {
        string itemField;

        string typeField;

        string tableField;

        string longNameField;

        public ABS9CONTENT() {
            itemField = "Discharge Location";
            typeField = "CE";
            tableField = "0113";
            longNameField = "Discharge Location";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "ABS.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class ABS6CONTENT : CE {
        string itemField;

        string typeField;

        string tableField;

        string longNameField;

        public ABS6CONTENT() {
            itemField = "Discharge Disposition";
            typeField = "CE";
            tableField = "0112";
            longNameField = "Discharge Disposition";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        /// <remarks/>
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

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "ABS.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class ABS3CONTENT : CE {
        string itemField;

        string typeField;

        string tableField;

        string longNameField;

        public ABS3CONTENT() {
            itemField = "Admit Source";
            typeField = "CE";
            tableField = "0007";
            longNameField = "Admit Source";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }

        /// <remarks/>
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
