/*
 * Maps elements from the XML Encryption standard and from SAML 2.0 assertions and protocol
 * messages onto plain classes that XmlSerializer reads and writes. Every property only stores what
 * it is given, so all the behaviour comes from the serializer as it walks the properties. The Xml*
 * attributes tell it whether each value is an element, an attribute or text. Element names come
 * either from an item's runtime type or from a parallel choice array. Optional value-typed
 * attributes are written only when their *Specified flag is set. Abstract bases with XmlInclude
 * let derived condition and statement objects sit in base-typed slots, and the types nest into one
 * another, for example CipherReferenceType holding a TransformsType1 and StatusType holding a
 * chain of StatusCodeType.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Calsavio.FSE.AttributeManager
{
    /// <summary>
    /// Serializable permits runtime serialization, DebuggerStepThrough makes the debugger skip over
    /// these accessors, and XmlType places the type in the XML Encryption namespace; every class
    /// below carries the same set of attributes, with its own namespace.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="http://www.w3.org/2001/04/xmlenc#")]
    [DesignerCategory("code")]
    public class EncryptionMethodType
    {
        /// <summary>
        /// Held as text rather than as a numeric type, so the xs:integer key size is not limited to
        /// the range of int or long; callers parse it themselves, and null omits the KeySize
        /// element.
        /// </summary>
        private string keySizeField;

        /// <summary>
        /// DataType base64Binary makes the serializer do the base64 encoding on write and the
        /// decoding on read; null leaves the OAEPparams element out.
        /// </summary>
        private byte[] oaepParamsField;

        private XmlNode[] anyField;

        private string algorithmField;

        [XmlElement(DataType="integer")]
        public string KeySize
        {
            get
            {
                return keySizeField;
            }
            set
            {
                keySizeField = value;
            }
        }

        [XmlElement(DataType="base64Binary")]
        public byte[] OAEPparams
        {
            get
            {
                return oaepParamsField;
            }
            set
            {
                oaepParamsField = value;
            }
        }

        /// <summary>
        /// XmlText and XmlAnyElement on one XmlNode[] keep text nodes and unrecognised child
        /// elements together in document order, so mixed algorithm-specific content round-trips as
        /// a single sequence.
        /// </summary>
        [XmlText]
        [XmlAnyElement]
        public XmlNode[] Any
        {
            get
            {
                return anyField;
            }
            set
            {
                anyField = value;
            }
        }

        /// <summary>
        /// Written as an attribute of the EncryptionMethod element rather than as a child; a null
        /// value drops the attribute entirely.
        /// </summary>
        [XmlAttribute(DataType="anyURI")]
        public string Algorithm
        {
            get
            {
                return algorithmField;
            }
            set
            {
                algorithmField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="http://www.w3.org/2001/04/xmlenc#")]
    [DesignerCategory("code")]
    public class CipherDataType
    {
        /// <summary>
        /// Holds one of two shapes, and the serializer picks the element name from the runtime
        /// type: a CipherReferenceType is written as CipherReference, a byte[] as a base64
        /// CipherValue. Any other type cannot be written, and null writes neither element.
        /// </summary>
        private object itemField;

        [XmlElement("CipherReference", typeof(CipherReferenceType))]
        [XmlElement("CipherValue", typeof(byte[]), DataType="base64Binary")]
        public object Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="http://www.w3.org/2001/04/xmlenc#")]
    [DesignerCategory("code")]
    public class CipherReferenceType
    {
        /// <summary>
        /// Written as a Transforms child element; null omits it, leaving only the URI attribute.
        /// </summary>
        private TransformsType1 itemField;

        private string uriField;

        [XmlElement("Transforms")]
        public TransformsType1 Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute(DataType="anyURI")]
        public string URI
        {
            get
            {
                return uriField;
            }
            set
            {
                uriField = value;
            }
        }
    }

    /// <summary>
    /// XmlType gives the XML type name as TransformsType, so the 1 in the class name never appears
    /// in the XML.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType("TransformsType", Namespace="http://www.w3.org/2001/04/xmlenc#")]
    [DesignerCategory("code")]
    public class TransformsType1
    {
        private TransformType[] transformField;

        /// <summary>
        /// Each Transform child is written in the XML Signature namespace rather than the XML
        /// Encryption namespace of its container; on read, Transform elements in any other
        /// namespace are not mapped here and leave this array null.
        /// </summary>
        [XmlElement("Transform", Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public TransformType[] Transform
        {
            get
            {
                return transformField;
            }
            set
            {
                transformField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="http://www.w3.org/2001/04/xmlenc#")]
    [DesignerCategory("code")]
    public class EncryptionPropertiesType
    {
        /// <summary>
        /// Produces one EncryptionProperty element per array entry; a null or empty array writes
        /// none.
        /// </summary>
        private EncryptionPropertyType[] encryptionPropertyField;

        private string idField;

        [XmlElement("EncryptionProperty")]
        public EncryptionPropertyType[] EncryptionProperty
        {
            get
            {
                return encryptionPropertyField;
            }
            set
            {
                encryptionPropertyField = value;
            }
        }

        /// <summary>
        /// DataType ID marks this as an xs:ID attribute, but the value is kept as a plain string,
        /// and nothing here checks that it is unique in the document.
        /// </summary>
        [XmlAttribute(DataType="ID")]
        public string Id
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="http://www.w3.org/2001/04/xmlenc#")]
    [DesignerCategory("code")]
    public class EncryptionPropertyType
    {
        /// <summary>
        /// Unlike EncryptionMethodType.Any, child elements and text go to separate arrays: unknown
        /// elements land here and character data lands in Text, so how the two were interleaved is
        /// not held in one sequence.
        /// </summary>
        private XmlElement[] itemsField;

        private string[] textField;

        private string targetField;

        private string idField;

        private XmlAttribute[] anyAttrField;

        [XmlAnyElement]
        public XmlElement[] Items
        {
            get
            {
                return itemsField;
            }
            set
            {
                itemsField = value;
            }
        }

        [XmlText]
        public string[] Text
        {
            get
            {
                return textField;
            }
            set
            {
                textField = value;
            }
        }

        [XmlAttribute(DataType="anyURI")]
        public string Target
        {
            get
            {
                return targetField;
            }
            set
            {
                targetField = value;
            }
        }

        [XmlAttribute(DataType="ID")]
        public string Id
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
            }
        }

        /// <summary>
        /// Collects every attribute that is not mapped to Target or Id, so extension attributes
        /// from other namespaces are kept on read and written back on write.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return anyAttrField;
            }
            set
            {
                anyAttrField = value;
            }
        }
    }

    /// <summary>
    /// Extends EncryptedType; XmlSerializer writes the inherited members first, then ReferenceList
    /// and CarriedKeyName as child elements, while Recipient becomes an attribute.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="http://www.w3.org/2001/04/xmlenc#")]
    [DesignerCategory("code")]
    public class EncryptedKeyType : EncryptedType
    {
        /// <summary>
        /// Null omits the ReferenceList element; when it is set, its Items and ItemsElementName
        /// arrays must line up as described on ReferenceList.
        /// </summary>
        private ReferenceList referenceListField;

        private string carriedKeyNameField;

        private string recipientField;

        public ReferenceList ReferenceList
        {
            get
            {
                return referenceListField;
            }
            set
            {
                referenceListField = value;
            }
        }

        public string CarriedKeyName
        {
            get
            {
                return carriedKeyNameField;
            }
            set
            {
                carriedKeyNameField = value;
            }
        }

        [XmlAttribute]
        public string Recipient
        {
            get
            {
                return recipientField;
            }
            set
            {
                recipientField = value;
            }
        }
    }

    /// <summary>
    /// AnonymousType marks this as the unnamed type of the ReferenceList element, so it has no
    /// schema type name of its own.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(AnonymousType=true, Namespace="http://www.w3.org/2001/04/xmlenc#")]
    [DesignerCategory("code")]
    public class ReferenceList
    {
        /// <summary>
        /// KeyReference and DataReference both map to ReferenceType1, so the runtime type cannot
        /// tell them apart. XmlChoiceIdentifier makes the serializer take the element name for
        /// Items[i] from ItemsElementName[i]. For example, two items paired with entries naming
        /// KeyReference and DataReference write one KeyReference element followed by one
        /// DataReference element. Both arrays must be set and of equal length when writing.
        /// </summary>
        private ReferenceType1[] itemsField;

        private ItemsChoiceType3[] itemsElementNameField;

        [XmlElement("KeyReference", typeof(ReferenceType1))]
        [XmlElement("DataReference", typeof(ReferenceType1))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public ReferenceType1[] Items
        {
            get
            {
                return itemsField;
            }
            set
            {
                itemsField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this array itself out of the XML; the serializer only consults it as the
        /// choice identifier for Items, and on read it fills it in parallel with Items.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType3[] ItemsElementName
        {
            get
            {
                return itemsElementNameField;
            }
            set
            {
                itemsElementNameField = value;
            }
        }
    }

    /// <summary>
    /// XmlType maps the class to the XML type name ReferenceType; the 1 in the class name is absent
    /// from the XML.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType("ReferenceType", Namespace="http://www.w3.org/2001/04/xmlenc#")]
    [DesignerCategory("code")]
    public class ReferenceType1
    {
        /// <summary>
        /// Child elements inside a reference are kept as raw XmlElement nodes, and nothing here
        /// interprets them.
        /// </summary>
        private XmlElement[] anyField;

        private string uriField;

        [XmlAnyElement]
        public XmlElement[] Any
        {
            get
            {
                return anyField;
            }
            set
            {
                anyField = value;
            }
        }

        [XmlAttribute(DataType="anyURI")]
        public string URI
        {
            get
            {
                return uriField;
            }
            set
            {
                uriField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class SubjectConfirmationType
    {
        /// <summary>
        /// Holds at most one identifier, and the runtime type decides the element name: a
        /// NameIDType is written as NameID, an EncryptedElementType as EncryptedID and a
        /// BaseIDAbstractType as BaseID. Null writes no identifier element.
        /// </summary>
        private object itemField;

        private SubjectConfirmationDataType subjectConfirmationDataField;

        /// <summary>
        /// Written as an anyURI attribute; null omits it, because nothing here checks that a method
        /// is set.
        /// </summary>
        private string methodField;

        [XmlElement("BaseID", typeof(BaseIDAbstractType))]
        [XmlElement("NameID", typeof(NameIDType))]
        [XmlElement("EncryptedID", typeof(EncryptedElementType))]
        public object Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        public SubjectConfirmationDataType SubjectConfirmationData
        {
            get
            {
                return subjectConfirmationDataField;
            }
            set
            {
                subjectConfirmationDataField = value;
            }
        }

        [XmlAttribute(DataType="anyURI")]
        public string Method
        {
            get
            {
                return methodField;
            }
            set
            {
                methodField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class ConditionsType
    {
        /// <summary>
        /// Each entry is written under the element named for its runtime type: ProxyRestrictionType
        /// as ProxyRestriction, OneTimeUseType as OneTimeUse and AudienceRestrictionType as
        /// AudienceRestriction, with Condition for the abstract base mapping. Mixed kinds of
        /// condition share this one array and keep their document order.
        /// </summary>
        private ConditionAbstractType[] itemsField;

        /// <summary>
        /// Written only when NotBeforeSpecified is true, so a value stored here is ignored on
        /// output until the flag is set.
        /// </summary>
        private DateTime notBeforeField;

        /// <summary>
        /// On read, the serializer sets this to true when the NotBefore attribute is present. For
        /// example, with NotBefore assigned and this flag left false, the Conditions element is
        /// written without a NotBefore attribute.
        /// </summary>
        private bool notBeforeSpecifiedField;

        /// <summary>
        /// Follows the same rule as NotBefore: the attribute is emitted only when
        /// NotOnOrAfterSpecified is true.
        /// </summary>
        private DateTime notOnOrAfterField;

        /// <summary>
        /// Must be set together with NotOnOrAfter when writing; on read, it turns true only when
        /// the attribute was present.
        /// </summary>
        private bool notOnOrAfterSpecifiedField;

        [XmlElement("ProxyRestriction", typeof(ProxyRestrictionType))]
        [XmlElement("OneTimeUse", typeof(OneTimeUseType))]
        [XmlElement("AudienceRestriction", typeof(AudienceRestrictionType))]
        [XmlElement("Condition", typeof(ConditionAbstractType))]
        public ConditionAbstractType[] Items
        {
            get
            {
                return itemsField;
            }
            set
            {
                itemsField = value;
            }
        }

        [XmlAttribute]
        public DateTime NotBefore
        {
            get
            {
                return notBeforeField;
            }
            set
            {
                notBeforeField = value;
            }
        }

        [XmlIgnore]
        public bool NotBeforeSpecified
        {
            get
            {
                return notBeforeSpecifiedField;
            }
            set
            {
                notBeforeSpecifiedField = value;
            }
        }

        [XmlAttribute]
        public DateTime NotOnOrAfter
        {
            get
            {
                return notOnOrAfterField;
            }
            set
            {
                notOnOrAfterField = value;
            }
        }

        [XmlIgnore]
        public bool NotOnOrAfterSpecified
        {
            get
            {
                return notOnOrAfterSpecifiedField;
            }
            set
            {
                notOnOrAfterSpecifiedField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class AudienceRestrictionType : ConditionAbstractType
    {
        /// <summary>
        /// Produces one Audience element per entry, each an anyURI string; a null or empty array
        /// writes none.
        /// </summary>
        private string[] audienceField;

        [XmlElement("Audience", DataType="anyURI")]
        public string[] Audience
        {
            get
            {
                return audienceField;
            }
            set
            {
                audienceField = value;
            }
        }
    }

    /// <summary>
    /// XmlInclude registers the three concrete conditions so the serializer recognises them when
    /// they appear through members typed as ConditionAbstractType; the class is abstract and has no
    /// members, so it works purely as a common slot type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(OneTimeUseType))]
    [XmlInclude(typeof(ProxyRestrictionType))]
    [XmlInclude(typeof(AudienceRestrictionType))]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public abstract class ConditionAbstractType
    {
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class ProxyRestrictionType : ConditionAbstractType
    {
        private string[] audienceField;

        /// <summary>
        /// Kept as a string for the nonNegativeInteger schema type, so no numeric parsing or range
        /// check happens here; null omits the Count attribute.
        /// </summary>
        private string countField;

        [XmlElement("Audience", DataType="anyURI")]
        public string[] Audience
        {
            get
            {
                return audienceField;
            }
            set
            {
                audienceField = value;
            }
        }

        [XmlAttribute(DataType="nonNegativeInteger")]
        public string Count
        {
            get
            {
                return countField;
            }
            set
            {
                countField = value;
            }
        }
    }

    /// <summary>
    /// Has no members: the presence of a OneTimeUse element among the Conditions items is all the
    /// information it carries.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class OneTimeUseType : ConditionAbstractType
    {
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class AdviceType
    {
        /// <summary>
        /// AssertionIDRef and AssertionURIRef are both strings, so their element names cannot come
        /// from the runtime type, and ItemsElementName[i] names the element for Items[i]. Assertion
        /// and EncryptedAssertion entries are typed objects, and XmlAnyElement also lets child
        /// elements not listed here be captured as XmlElement nodes.
        /// </summary>
        private object[] itemsField;

        private ItemsChoiceType4[] itemsElementNameField;

        [XmlElement("AssertionURIRef", typeof(string), DataType="anyURI")]
        [XmlElement("EncryptedAssertion", typeof(EncryptedElementType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        [XmlElement("AssertionIDRef", typeof(string), DataType="NCName")]
        [XmlAnyElement]
        [XmlElement("Assertion", typeof(AssertionType))]
        public object[] Items
        {
            get
            {
                return itemsField;
            }
            set
            {
                itemsField = value;
            }
        }

        /// <summary>
        /// Runs parallel to Items and is not written itself; when writing, it needs one entry per
        /// item in Items.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType4[] ItemsElementName
        {
            get
            {
                return itemsElementNameField;
            }
            set
            {
                itemsElementNameField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class AttributeStatementType : StatementAbstractType
    {
        /// <summary>
        /// Plain and encrypted attributes share one array, so their relative order is kept. The
        /// runtime type, AttributeType or EncryptedElementType, decides whether an entry is written
        /// as Attribute or as EncryptedAttribute.
        /// </summary>
        private object[] itemsField;

        [XmlElement("Attribute", typeof(AttributeType))]
        [XmlElement("EncryptedAttribute", typeof(EncryptedElementType))]
        public object[] Items
        {
            get
            {
                return itemsField;
            }
            set
            {
                itemsField = value;
            }
        }
    }

    /// <summary>
    /// XmlInclude registers the attribute, authentication and authorisation decision statements so
    /// the serializer recognises them through members typed as StatementAbstractType.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AttributeStatementType))]
    [XmlInclude(typeof(AuthnStatementType))]
    [XmlInclude(typeof(AuthzDecisionStatementType))]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public abstract class StatementAbstractType
    {
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class AuthzDecisionStatementType : StatementAbstractType
    {
        /// <summary>
        /// Produces one Action element per entry; a null array writes none.
        /// </summary>
        private ActionType[] actionField;

        private EvidenceType evidenceField;

        private string resourceField;

        /// <summary>
        /// An enum with no matching Specified flag, so the Decision attribute is always written,
        /// using the enum's default value when it was never assigned.
        /// </summary>
        private DecisionType decisionField;

        [XmlElement("Action")]
        public ActionType[] Action
        {
            get
            {
                return actionField;
            }
            set
            {
                actionField = value;
            }
        }

        public EvidenceType Evidence
        {
            get
            {
                return evidenceField;
            }
            set
            {
                evidenceField = value;
            }
        }

        [XmlAttribute(DataType="anyURI")]
        public string Resource
        {
            get
            {
                return resourceField;
            }
            set
            {
                resourceField = value;
            }
        }

        [XmlAttribute]
        public DecisionType Decision
        {
            get
            {
                return decisionField;
            }
            set
            {
                decisionField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class ActionType
    {
        private string namespaceField;

        private string valueField;

        [XmlAttribute(DataType="anyURI")]
        public string Namespace
        {
            get
            {
                return namespaceField;
            }
            set
            {
                namespaceField = value;
            }
        }

        /// <summary>
        /// XmlText makes Value the text content of the Action element, while Namespace is an
        /// attribute of that same element.
        /// </summary>
        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class AuthnStatementType : StatementAbstractType
    {
        private SubjectLocalityType subjectLocalityField;

        private AuthnContextType authnContextField;

        /// <summary>
        /// No Specified flag goes with this DateTime, so the AuthnInstant attribute is always
        /// written, and an unset instance writes DateTime.MinValue.
        /// </summary>
        private DateTime authnInstantField;

        private string sessionIndexField;

        /// <summary>
        /// Written only when SessionNotOnOrAfterSpecified is true; otherwise the stored value is
        /// ignored on output.
        /// </summary>
        private DateTime sessionNotOnOrAfterField;

        /// <summary>
        /// Must be set together with SessionNotOnOrAfter when writing; on read, the serializer sets
        /// it only when the attribute was present.
        /// </summary>
        private bool sessionNotOnOrAfterSpecifiedField;

        public SubjectLocalityType SubjectLocality
        {
            get
            {
                return subjectLocalityField;
            }
            set
            {
                subjectLocalityField = value;
            }
        }

        public AuthnContextType AuthnContext
        {
            get
            {
                return authnContextField;
            }
            set
            {
                authnContextField = value;
            }
        }

        [XmlAttribute]
        public DateTime AuthnInstant
        {
            get
            {
                return authnInstantField;
            }
            set
            {
                authnInstantField = value;
            }
        }

        [XmlAttribute]
        public string SessionIndex
        {
            get
            {
                return sessionIndexField;
            }
            set
            {
                sessionIndexField = value;
            }
        }

        [XmlAttribute]
        public DateTime SessionNotOnOrAfter
        {
            get
            {
                return sessionNotOnOrAfterField;
            }
            set
            {
                sessionNotOnOrAfterField = value;
            }
        }

        [XmlIgnore]
        public bool SessionNotOnOrAfterSpecified
        {
            get
            {
                return sessionNotOnOrAfterSpecifiedField;
            }
            set
            {
                sessionNotOnOrAfterSpecifiedField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class SubjectLocalityType
    {
        /// <summary>
        /// Address and DNSName are independent optional attributes, and a null value drops each one
        /// separately.
        /// </summary>
        private string addressField;

        private string dnsNameField;

        [XmlAttribute]
        public string Address
        {
            get
            {
                return addressField;
            }
            set
            {
                addressField = value;
            }
        }

        [XmlAttribute]
        public string DNSName
        {
            get
            {
                return dnsNameField;
            }
            set
            {
                dnsNameField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:assertion")]
    [DesignerCategory("code")]
    public class AuthnContextType
    {
        /// <summary>
        /// AuthnContextClassRef and AuthnContextDeclRef are both anyURI strings, so
        /// ItemsElementName supplies the element name for each item; AuthnContextDecl accepts an
        /// object of any type.
        /// </summary>
        private object[] itemsField;

        private ItemsChoiceType5[] itemsElementNameField;

        /// <summary>
        /// Kept apart from the choice array, this produces one AuthenticatingAuthority element per
        /// entry.
        /// </summary>
        private string[] authenticatingAuthorityField;

        [XmlElement("AuthnContextClassRef", typeof(string), DataType="anyURI")]
        [XmlElement("AuthnContextDeclRef", typeof(string), DataType="anyURI")]
        [XmlChoiceIdentifier("ItemsElementName")]
        [XmlElement("AuthnContextDecl", typeof(object))]
        public object[] Items
        {
            get
            {
                return itemsField;
            }
            set
            {
                itemsField = value;
            }
        }

        [XmlIgnore]
        [XmlElement("ItemsElementName")]
        public ItemsChoiceType5[] ItemsElementName
        {
            get
            {
                return itemsElementNameField;
            }
            set
            {
                itemsElementNameField = value;
            }
        }

        [XmlElement("AuthenticatingAuthority", DataType="anyURI")]
        public string[] AuthenticatingAuthority
        {
            get
            {
                return authenticatingAuthorityField;
            }
            set
            {
                authenticatingAuthorityField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:protocol")]
    [DesignerCategory("code")]
    public class StatusDetailType
    {
        /// <summary>
        /// Holds arbitrary detail elements as raw XmlElement nodes, and nothing here interprets
        /// them.
        /// </summary>
        private XmlElement[] anyField;

        [XmlAnyElement]
        public XmlElement[] Any
        {
            get
            {
                return anyField;
            }
            set
            {
                anyField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:protocol")]
    [DesignerCategory("code")]
    public class StatusCodeType
    {
        /// <summary>
        /// References its own type, so each StatusCode may hold a nested StatusCode. This forms a
        /// chain that ends at the first null, for example a top-level code carrying one more
        /// specific subordinate code.
        /// </summary>
        private StatusCodeType statusCodeField;

        /// <summary>
        /// Each level carries its own code as an anyURI attribute, so a chain of two levels writes
        /// two Value attributes, one on each nested element.
        /// </summary>
        private string valueField;

        public StatusCodeType StatusCode
        {
            get
            {
                return statusCodeField;
            }
            set
            {
                statusCodeField = value;
            }
        }

        [XmlAttribute(DataType="anyURI")]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [XmlType(Namespace="urn:oasis:names:tc:SAML:2.0:protocol")]
    [DesignerCategory("code")]
    public class StatusType
    {
        /// <summary>
        /// StatusCode, StatusMessage and StatusDetail are each optional child elements here, and
        /// null omits each one independently.
        /// </summary>
        private StatusCodeType statusCodeField;

        private string statusMessageField;

        private StatusDetailType statusDetailField;

        public StatusCodeType StatusCode
        {
            get
            {
                return statusCodeField;
            }
            set
            {
                statusCodeField = value;
            }
        }

        public string StatusMessage
        {
            get
            {
                return statusMessageField;
            }
            set
            {
                statusMessageField = value;
            }
        }

        public StatusDetailType StatusDetail
        {
            get
            {
                return statusDetailField;
            }
            set
            {
                statusDetailField = value;
            }
        }
    }
}
