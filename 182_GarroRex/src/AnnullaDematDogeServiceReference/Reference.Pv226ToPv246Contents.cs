/*
 * Defines XML-serializable content classes, each mapping one element type in the urn:hl7-org:v2xml
 * namespace to four or five string members. Item, Type, LongName and, in some classes, Table
 * become XML attributes, and Value becomes the element's text. The classes share no state and
 * never call one another; XmlSerializer uses each one on its own. The serializer builds an
 * instance through the public parameterless constructor and then overwrites any member found in
 * the input. Each constructor first makes a static call with no arguments, then gives every
 * attribute field a default from a helper called with a constant integer, while Value stays null.
 */
namespace GarroRex.AnnullaDematDogeServiceReference
{
		/// <summary>
		/// Maps the XML type named PV2.26.CONTENT. It has no Table member, so Item, Type and
		/// LongName are its only attributes around the text Value. Serializable lets runtime
		/// serializers copy its private fields. DebuggerStepThrough makes the debugger step over
		/// its trivial accessors, and DesignerCategory("code") keeps design tools opening it as
		/// plain code.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.26.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV226CONTENT {
	        
	        /// <summary>
	        /// Backing store for the Item attribute. The constructor assigns it before
	        /// XmlSerializer reads any input, so a missing attribute leaves that default in place.
	        /// </summary>
	        private string itemField;
	        
	        private string typeField;
	        
	        private string longNameField;
	        
	        /// <summary>
	        /// Holds the element's text content. The constructor never assigns it, so it is null on
	        /// a fresh instance until a setter or the serializer fills it.
	        /// </summary>
	        private string valueField;
	        
	        /// <summary>
	        /// XmlSerializer needs this public parameterless constructor and calls it once for
	        /// every PV2.26.CONTENT element it reads. The values assigned here therefore survive
	        /// for each attribute that the element leaves out.
	        /// </summary>
	        public PV226CONTENT() {
				// Runs first in the constructor, before any field receives a default, and any
				// value it returns is discarded.
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				// The argument is one compile-time constant folded left to right: the first two
				// literals are XORed, then the result is XORed with the third, and only that
				// single int reaches the call.
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-375067194 ^ 1049524833 ^ -684988221);
				// Unary ~ binds tighter than ^, so the bitwise complement of the negative literal
				// is taken before the XOR with the second literal.
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-1866538314 ^ 1866483411);
				// Only Item, Type and LongName get defaults, because this class declares no Table
				// field.
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1729475771 ^ 1729416149);
	        }
	        
	        /// <summary>
	        /// With no explicit name given, XmlAttribute makes the serializer read and write this
	        /// property as an attribute called Item on the element.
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
	        
	        /// <summary>
	        /// XmlText maps this property to the character data between the element's tags rather
	        /// than to an attribute or child element. XmlSerializer accepts only one such member
	        /// per type.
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
	    
	    /// <summary>
	    /// Maps PV2.27.CONTENT and adds a Table attribute to the Item, Type and LongName set used
	    /// by PV2.26.CONTENT. Its layout matches every other class here that declares Table.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.27.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV227CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        /// <summary>
	        /// Backing store for the Table attribute, a member declared only by the five-member
	        /// classes in this namespace.
	        /// </summary>
	        private string tableField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        /// <summary>
	        /// Assigns four defaults, one per attribute field, in the same order as the fields are
	        /// declared. Value is again left null.
	        /// </summary>
	        public PV227CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				// Each argument in this constructor is a single XOR of two int literals, which the
				// compiler reduces to one constant.
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1399673538 ^ -1399598434);
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-664528245 ^ -664514947);
				this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(338688656 ^ 338594662);
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(2000804749 ^ 2000725031);
	        }
	        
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
	        
	        /// <summary>
	        /// Serialized as the Table attribute. As with the other attributes, a value read from
	        /// XML replaces the constructor default, and setting null makes the serializer omit the
	        /// attribute when writing.
	        /// </summary>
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
	        /// On deserialization, receives whatever text the PV2.27.CONTENT element contains. An
	        /// element with no text does not supply a value here.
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
	    
	    /// <summary>
	    /// Maps PV2.28.CONTENT with the same four members as PV2.26.CONTENT and no Table.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.28.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV228CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        /// <summary>
	        /// Sets defaults for the three attribute fields only. An instance built here and
	        /// serialized at once writes whatever the helper calls returned as its attributes, and
	        /// writes no text.
	        /// </summary>
	        public PV228CONTENT() {
				// Executes before the three field assignments, in the same position as in every
				// other constructor in this namespace.
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(312606918 ^ 312704812);
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1517782117 ^ -1517740031);
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-262268352 ^ -262183500);
	        }
	        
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
	        
	        /// <summary>
	        /// The only member not given a default by the constructor, so it is the one that is
	        /// null on a freshly built PV2.28.CONTENT.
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
	    
	    /// <summary>
	    /// Maps PV2.29.CONTENT, another four-member type without Table.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.29.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV229CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        public PV229CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1325364367 ^ -1325331627);
				// unchecked(-(-488478113)) negates a negative literal back to a positive int. That
				// negation cannot overflow, so unchecked does not change the value before the XOR.
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-488478113)) ^ 488427067);
				// The sum 1722217085 + -1176789227 is 545427858, which stays inside int range, so
				// the wrap-around that unchecked permits does not happen here; the sum is then
				// XORed with the second literal.
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(1722217085 + -1176789227) ^ 545460668);
	        }
	        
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
	        /// Serialized as the Type attribute; reading XML with a Type attribute replaces the
	        /// constructor default through this setter.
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
	    
	    /// <summary>
	    /// Maps PV2.31.CONTENT and carries the Table attribute alongside Item, Type and LongName.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.31.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV231CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string tableField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        public PV231CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				// << binds tighter than ^, so the literal is first shifted left by 6 bits, with
				// bits beyond 32 dropped, and the result is XORed with the second literal. Shifts
				// are never overflow-checked, so this expression needs no unchecked.
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1526880389 << 6 ^ -1063804634);
				// Shares its left operand with the Item default of PV2.27.CONTENT. The right
				// operands differ, so the two calls receive different integers.
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1399673538 ^ -1399653944);
				this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1321985494 ^ 1321887142);
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1429335843 ^ -1429237665);
	        }
	        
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
	        
	        /// <summary>
	        /// Maps to the Table attribute of PV2.31.CONTENT; the constructor's default for it is
	        /// overwritten only when the input element supplies that attribute.
	        /// </summary>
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
	    
	    /// <summary>
	    /// Maps PV2.32.CONTENT with the five members Item, Type, Table, LongName and Value.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.32.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV232CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string tableField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        public PV232CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				// Subtracting a negative literal adds its magnitude: -1804436813 - -329157722 is
				// -1475279091. That result is still within int range before the XOR.
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1804436813 - -329157722) ^ -1475311681);
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1945463378 ^ -1945452314);
				// Here unchecked is what lets the constant compile. 2070044989 + 558193690 is
				// 2628238679, which exceeds int.MaxValue (2147483647) and wraps to -1666728617
				// before the XOR. Without unchecked, the compiler would reject the overflowing
				// constant.
				this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(2070044989 + 558193690) ^ -1666745605);
				// Left operand 4131403 also appears in the LongName default of PV2.43.CONTENT,
				// with a different right operand there.
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(4131403 ^ 4098807);
	        }
	        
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
	        /// Text content of a PV2.32.CONTENT element; it stays null when the instance is only
	        /// constructed, because no default is assigned.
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
	    
	    /// <summary>
	    /// Maps PV2.34.CONTENT with the Table attribute and the same five-member layout.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.34.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV234CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string tableField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        public PV234CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				// ~ turns the positive literal into the negative int -1144934877 (since ~x equals
				// -x-1) before it is XORed with the second literal.
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1144934876 ^ -1145033017);
				// Shifting a negative literal left by 5 keeps only the low 32 bits of the result,
				// so the sign of the shifted value can differ from the literal's; that value is
				// then XORed.
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-706131214 << 5 ^ -1121383672);
				// Uses the same shifted left operand as the Item default of PV2.31.CONTENT; only
				// the XOR operand changes, giving a different argument.
				this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1526880389 << 6 ^ -1063852308);
				// Negating a positive literal cannot overflow, so unchecked has no effect on this
				// value.
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(43470166)) ^ -43437500);
	        }
	        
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
	        
	        /// <summary>
	        /// Table attribute of PV2.34.CONTENT; set to null, it is left out when the object is
	        /// written back to XML.
	        /// </summary>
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
	    
	    /// <summary>
	    /// Maps PV2.35.CONTENT, again with Item, Type, Table, LongName and Value.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.35.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV235CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string tableField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        /// <summary>
	        /// Like the other constructors, fills every attribute field in declaration order after
	        /// the leading static call, and leaves Value unset.
	        /// </summary>
	        public PV235CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(2125239731 ^ 2125272215);
				// 579292192 is also the left operand for the Table and LongName defaults of
				// PV2.44.CONTENT. Each call site pairs it with its own right operand.
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(579292192 ^ 579279208);
				this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1437722526 ^ 1437671474);
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-625291686 ^ -625258636);
	        }
	        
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
	        /// Receives the text between the element's tags; attributes on the same element go to
	        /// the four properties above instead.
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
	    
	    /// <summary>
	    /// Maps PV2.36.CONTENT with the Table attribute.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.36.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV236CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string tableField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        public PV236CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				// Left operand -262268352 is shared with the LongName default of PV2.28.CONTENT,
				// paired here with another right operand.
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-262268352 ^ -262169810);
				// The parenthesised difference is the same one used for the Item default of
				// PV2.44.CONTENT, -847196722. It stays within int range, and only the XOR operand
				// differs.
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-2033717007 - -1186520285) ^ -847210362);
				this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1405555960 ^ -1405604700);
				// Negating the negative literal yields 1350554416, a positive value in range,
				// which is then XORed with the second literal.
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-1350554416)) ^ 1350455880);
	        }
	        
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
	    
	    /// <summary>
	    /// Maps PV2.37.CONTENT with the Table attribute.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.37.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV237CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string tableField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        public PV237CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				// Negating 2141281245 stays in range, because only int.MinValue lacks a positive
				// counterpart. The negative result is then XORed.
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(2141281245)) ^ -2141248117);
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(392017775 ^ 392028711);
				// ~ applied to the positive literal gives -1068382344 (~x equals -x-1), which is
				// then XORed with the negative second literal.
				this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1068382343 ^ -1068433196);
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(476848703 ^ 476947341);
	        }
	        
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
	        /// Text content of PV2.37.CONTENT. Writing an instance whose Value is null produces the
	        /// element with attributes only.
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
	    
	    /// <summary>
	    /// Maps PV2.43.CONTENT with the Table attribute.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.43.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV243CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string tableField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        public PV243CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1622887991 ^ 1622855635);
				// Two XORs are applied left to right. XOR is associative, so regrouping the three
				// literals would not change the argument.
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(960355711 ^ -486084179 ^ -633636828);
				// Negating the negative literal gives the positive int 1098689417 before the XOR;
				// no overflow is possible.
				this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-1098689417)) ^ 1098721895);
				// Left operand 4131403 is shared with the LongName default of PV2.32.CONTENT,
				// paired here with a different right operand.
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(4131403 ^ 4098123);
	        }
	        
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
	    
	    /// <summary>
	    /// Maps PV2.44.CONTENT with the Table attribute.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.44.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV244CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string tableField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        public PV244CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				// The parenthesised difference matches the Type default of PV2.36.CONTENT, but the
				// different right operand makes the final argument differ.
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-2033717007 - -1186520285) ^ -847163414);
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(842045693 ^ 842058763);
				// The Table and LongName defaults start from the same left literal with different
				// right literals, so the two XOR results differ and the calls receive distinct
				// integers.
				this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(579292192 ^ 579259918);
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(579292192 ^ 579260000);
	        }
	        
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
	        public string Table {
	            get {
	                return this.tableField;
	            }
	            set {
	                this.tableField = value;
	            }
	        }
	        
	        /// <summary>
	        /// Serialized as the LongName attribute; a value read from XML replaces the constructor
	        /// default.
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
	    
	    /// <summary>
	    /// Maps PV2.46.CONTENT, which, like PV2.26, PV2.28 and PV2.29, has no Table member.
	    /// </summary>
	    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
	    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
	    [global::System.SerializableAttribute()]
	    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="PV2.46.CONTENT", Namespace="urn:hl7-org:v2xml")]
	    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
	    public class PV246CONTENT {
	        
	        private string itemField;
	        
	        private string typeField;
	        
	        private string longNameField;
	        
	        private string valueField;
	        
	        /// <summary>
	        /// Assigns three attribute defaults after the leading static call. XmlSerializer relies
	        /// on this constructor for each PV2.46.CONTENT element it reads.
	        /// </summary>
	        public PV246CONTENT() {
				IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
				// Left operand -1517782117 also appears in the Type default of PV2.28.CONTENT; the
				// right operand here is different.
				this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1517782117 ^ -1517684225);
				this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-537811569 ^ -537854443);
				// Left operand 1437722526 also appears in the Table default of PV2.35.CONTENT,
				// combined there with another right operand.
				this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1437722526 ^ 1437623790);
	        }
	        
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
	        
	        /// <summary>
	        /// Text content of PV2.46.CONTENT, left null by the constructor; it is the only member
	        /// without a default.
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
}
