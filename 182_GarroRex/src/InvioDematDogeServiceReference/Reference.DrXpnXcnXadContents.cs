/*
 * Maps a family of HL7 v2 XML fragments in the "urn:hl7-org:v2xml" namespace to plain classes, so
 * that XmlSerializer can read and write them. DR holds two optional child elements, DR.1 and DR.2.
 * Thirteen subclasses of DR keep those two elements and add unqualified string attributes; each
 * has its own XML type name, which is what an xsi:type value must match. DR's XmlInclude list
 * names each of those thirteen subclasses, so a member declared as DR can carry any of them.
 * XCN12CONTENT, XCN13CONTENT and XCN15CONTENT stand apart: they do not inherit DR, and they carry
 * text content plus attributes.
 */
namespace GarroRex.InvioDematDogeServiceReference {
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v2xml")]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(EDU4CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(XCN17CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(XAD12CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(PPN18CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(ARQ11CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(EDU3CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(AFF4CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(XPN10CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(ORG9CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(FT14CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(STF34CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(SPM17CONTENT))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(PDA7CONTENT))]
    public partial class DR {
        
        /// <summary>
        /// Holds the object written as the DR.1 child element. When it is null, XmlSerializer
        /// writes no DR.1 element. When the element is absent on read, the field stays null, so
        /// callers must check it before use.
        /// </summary>
        private DR1CONTENT dR1Field;
        
        /// <summary>
        /// Holds the DR.2 child element's object and is independent of DR.1. An instance may have
        /// both elements, either one, or neither, and each null field is simply left out of the
        /// output.
        /// </summary>
        private DR2CONTENT dR2Field;
        
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// reading. Removing it or making it non-public would make the whole DR family fail to
        /// serialize. The subclasses rely on their implicit constructors, which chain to this one.
        /// </summary>
        public DR() {
        }
        
        /// <summary>
        /// "DR.1" contains a dot and cannot be a C# identifier, so the XML name is given here.
        /// Renaming the property leaves the XML unchanged, but editing this string changes which
        /// element is read and written.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("DR.1")]
        public DR1CONTENT DR1 {
            get {
                return this.dR1Field;
            }
            // The setter stores the reference as given, with no validation. Replacing DR1 after
            // reading replaces the whole DR.1 subtree that will be written next.
            set {
                this.dR1Field = value;
            }
        }
        
        /// <summary>
        /// Maps the DR.2 element the same way DR.1 is mapped, also in the type's namespace. A
        /// document carrying DR.2 without DR.1 reads back with DR1 null and DR2 set.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("DR.2")]
        public DR2CONTENT DR2 {
            get {
                return this.dR2Field;
            }
            set {
                this.dR2Field = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="STF.34.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class STF34CONTENT : DR {
        
        /// <summary>
        /// Extends DR with three string attributes; "STF.34.CONTENT" is the name an xsi:type value
        /// must match. For example, an instance with Item="A", Type="B" and DR1 set becomes an
        /// element with xsi:type="STF.34.CONTENT", Item="A" and Type="B", holding one DR.1 child.
        /// Because it inherits DR, its element still has only DR.1 and DR.2 as children.
        /// </summary>
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        /// <summary>
        /// Written as an unqualified attribute named Item. A null value omits the attribute, while
        /// an empty string writes Item="". This lets callers tell "absent" from "empty" after
        /// reading.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <summary>
        /// This plain Type attribute has no namespace, so it never collides with the xsi:type
        /// attribute that XmlSerializer uses to pick the subclass. Both can sit on the same
        /// element.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// The LongName attribute is read and written as text only. Nothing here limits its length
        /// or content.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="SPM.17.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class SPM17CONTENT : DR {
        
        /// <summary>
        /// Has the same shape as STF34CONTENT but maps to the distinct type name "SPM.17.CONTENT".
        /// When a DR is read with xsi:type="SPM.17.CONTENT", this class is instantiated, so code
        /// that switches on the runtime type must list it separately.
        /// </summary>
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        /// <summary>
        /// The Item attribute is unqualified, and it is omitted when null. The same rule holds for
        /// Type and LongName below.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <summary>
        /// The Type attribute is kept apart from xsi:type, which selects this class during reading.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PDA.7.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class PDA7CONTENT : DR {
        
        /// <summary>
        /// Maps the type name "PDA.7.CONTENT" and carries the same three attributes as its
        /// siblings. An instance written through a DR-typed member carries this name in xsi:type,
        /// so it reads back as PDA7CONTENT and not as a plain DR.
        /// </summary>
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        /// <summary>
        /// A null Item is omitted, so an instance that keeps its default state writes no attributes
        /// at all, only any DR.1 and DR.2 children.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="ORG.9.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class ORG9CONTENT : DR {
        
        /// <summary>
        /// Maps the type name "ORG.9.CONTENT". Serializing it adds Item, Type and LongName
        /// attributes to the DR.1 and DR.2 elements inherited from DR.
        /// </summary>
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            // A value read from the LongName attribute is returned as read, with no trimming or
            // normalisation.
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="FT1.4.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class FT14CONTENT : DR {
        
        /// <summary>
        /// The XML type name "FT1.4.CONTENT" puts its dots in different places from the class name,
        /// so a search by class name will not find it in a document. The xsi:type value must match
        /// this exact string.
        /// </summary>
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        /// <summary>
        /// The Item attribute follows the same null-omits and empty-writes-empty rule as the other
        /// subclasses.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="EDU.4.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class EDU4CONTENT : DR {
        
        /// <summary>
        /// Maps the type name "EDU.4.CONTENT" and is one of the subtypes named in DR's XmlInclude
        /// list, so a DR-typed member can carry it.
        /// </summary>
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="EDU.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class EDU3CONTENT : DR {
        
        /// <summary>
        /// Maps "EDU.3.CONTENT". It is a separate type from EDU4CONTENT even though the members
        /// match, so an EDU4CONTENT instance is never read back as this class.
        /// </summary>
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="ARQ.11.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class ARQ11CONTENT : DR {
        
        /// <summary>
        /// Maps "ARQ.11.CONTENT", with the same Item, Type and LongName attributes added on top of
        /// DR's two elements.
        /// </summary>
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            // Null means the Type attribute was absent on read. It is also what keeps the
            // attribute from being written.
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="AFF.4.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class AFF4CONTENT : DR {
        
        /// <summary>
        /// Maps "AFF.4.CONTENT". Like its siblings, it adds no child elements of its own, so its
        /// element content is exactly DR's optional DR.1 and DR.2.
        /// </summary>
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="XPN.10.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class XPN10CONTENT : DR {
        
        /// <summary>
        /// Maps "XPN.10.CONTENT" and, unlike the subclasses above, has no Item attribute. If the
        /// XML carries an Item attribute on this type, no member receives it.
        /// </summary>
        private string typeField;
        
        private string longNameField;
        
        /// <summary>
        /// Plain Type attribute. It is null when absent and omitted when null.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="XCN.12.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class XCN12CONTENT {
        
        /// <summary>
        /// Not derived from DR and not in DR's XmlInclude list, so it cannot stand where a DR is
        /// declared. It has no DR.1 or DR.2 children. Its content is a text value plus three
        /// attributes.
        /// </summary>
        private string typeField;
        
        /// <summary>
        /// Table is written as another unqualified attribute beside Type and LongName, and it is
        /// omitted when null.
        /// </summary>
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <summary>
        /// XmlText maps this property to the element's character content. For example, Type="A",
        /// Table="B" and Value "x" produce an element with those two attributes and the text x. A
        /// null Value leaves the element with no text.
        /// </summary>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="XCN.13.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class XCN13CONTENT {
        
        /// <summary>
        /// Has the same members and mappings as XCN12CONTENT under the type name "XCN.13.CONTENT".
        /// It also stands outside the DR hierarchy.
        /// </summary>
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <summary>
        /// Holds the element's text content. Its value is not parsed or checked against Table.
        /// </summary>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="XCN.15.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class XCN15CONTENT {
        
        /// <summary>
        /// Maps "XCN.15.CONTENT" with the same text-plus-attributes shape as XCN12CONTENT and
        /// XCN13CONTENT.
        /// </summary>
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
        
        /// <summary>
        /// On read, this receives the element's text. On write, it emits that text.
        /// </summary>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="XCN.17.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class XCN17CONTENT : DR {
        
        /// <summary>
        /// Unlike XCN12, XCN13 and XCN15, this class derives from DR and is in DR's XmlInclude
        /// list. It therefore has DR.1 and DR.2 children and no text Value or Table attribute.
        /// </summary>
        private string typeField;
        
        private string longNameField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// LongName is the second of only two attributes this subclass adds.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="XAD.12.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class XAD12CONTENT : DR {
        
        /// <summary>
        /// Maps "XAD.12.CONTENT" with only Type and LongName. Any Item attribute on such an element
        /// is not mapped to a member.
        /// </summary>
        private string typeField;
        
        private string longNameField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// Unqualified LongName attribute. It is null when absent.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PPN.18.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public partial class PPN18CONTENT : DR {
        
        /// <summary>
        /// Maps "PPN.18.CONTENT", the last subclass in DR's XmlInclude list. It has the same
        /// two-attribute shape as XPN10CONTENT, XCN17CONTENT and XAD12CONTENT.
        /// </summary>
        private string typeField;
        
        private string longNameField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// Stores the LongName attribute text unchanged. A null value omits the attribute on write.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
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
