/*
 * Builds SAML 2.0 assertions as XML strings with XmlSerializer. The nested classes mirror the
 * assertion's elements and attributes in the SAML assertion namespace. Each of the three static
 * factory methods on Assertion fills a fresh object with a fixed issuer, identifiers, a time
 * window and caller values, then passes it to SerializeToString. That method writes a single-line
 * fragment with no XML declaration and fixed namespace prefixes. Properties left null are not
 * written, and that is how each factory chooses its statements: applicative and identity
 * assertions carry an AuthnStatement, the authorization assertion an AuthzDecisionStatement, and
 * only the applicative one an AttributeStatement.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PridaLix
{
    /// <summary>
    /// The outer class holds no state. It only groups the nested types that XmlSerializer maps onto
    /// the assertion XML.
    /// </summary>
    public class SamlAssertion
    {
        public SamlAssertion()
        {
        }

        /// <summary>
        /// NameID is written as the plain text of a saml:NameID element inside saml:Subject.
        /// </summary>
        [XmlRoot(ElementName = "Subject", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class Subject
        {
            [XmlElement(ElementName = "NameID", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public string NameID { get; set; }
        }

        /// <summary>
        /// The validity bounds are strings, not DateTime values. The factories format them
        /// themselves, so the text is written exactly as given, with no time zone conversion by the
        /// serializer.
        /// </summary>
        [XmlRoot(ElementName = "Conditions", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class Conditions
        {
            [XmlAttribute(AttributeName = "NotBefore")]
            public string NotBefore { get; set; }
            [XmlAttribute(AttributeName = "NotOnOrAfter")]
            public string NotOnOrAfter { get; set; }
        }

        /// <summary>
        /// Decision and Resource become attributes of the statement element, and Action becomes a
        /// child element.
        /// </summary>
        [XmlRoot(ElementName = "AuthzDecisionStatement", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class AuthzDecisionStatement
        {
            [XmlElement(ElementName = "Action", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public Action Action { get; set; }
            [XmlAttribute(AttributeName = "Decision")]
            public string Decision { get; set; }
            [XmlAttribute(AttributeName = "Resource")]
            public string Resource { get; set; }
        }

        /// <summary>
        /// Both children are strings. An empty string still produces an empty element, while null
        /// leaves the element out.
        /// </summary>
        [XmlRoot(ElementName = "AuthnContext", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class AuthnContext
        {
            [XmlElement(ElementName = "AuthnContextDecl", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public string AuthnContextDecl { get; set; }

            [XmlElement(ElementName = "AuthenticatingAuthority", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public string AuthenticatingAuthority { get; set; }
        }

        [XmlRoot(ElementName = "AuthnStatement", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class AuthnStatement
        {
            [XmlElement(ElementName = "AuthnContext", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public AuthnContext AuthnContext { get; set; }

            [XmlAttribute(AttributeName = "AuthnInstant")]
            public string AuthnInstant { get; set; }
        }

        /// <summary>
        /// Type becomes the xsi:type attribute and Text the element's character content. A null
        /// Text gives an AttributeValue element with only the type attribute.
        /// </summary>
        [XmlRoot(ElementName = "AttributeValue", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class AttributeValue
        {
            [XmlAttribute(AttributeName = "type", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
            public string Type { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        /// <summary>
        /// Holds a single AttributeValue, so each SAML attribute built here carries exactly one
        /// value.
        /// </summary>
        [XmlRoot(ElementName = "Attribute", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class Attribute
        {
            [XmlElement(ElementName = "AttributeValue", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public AttributeValue AttributeValue { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlAttribute(AttributeName = "NameFormat")]
            public string NameFormat { get; set; }
        }

        [XmlRoot(ElementName = "AttributeStatement", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class AttributeStatement
        {
            /// <summary>
            /// Because XmlElement is placed on a list, each item is written as its own
            /// saml:Attribute element directly under AttributeStatement, with no wrapper, in list
            /// order.
            /// </summary>
            [XmlElement(ElementName = "Attribute", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public List<Attribute> Attribute { get; set; }
        }

        [XmlRoot(ElementName = "Action", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class Action
        {
            [XmlAttribute(AttributeName = "Namespace")]
            public string Namespace { get; set; }
        }

        /// <summary>
        /// XmlSerializer skips any child element or attribute whose property is null. The factories
        /// rely on this to leave out the statements and attributes they do not set.
        /// </summary>
        [XmlRoot(ElementName = "Assertion", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class Assertion
        {
            [XmlElement(ElementName = "Issuer", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public string Issuer { get; set; }

            [XmlElement(ElementName = "Subject", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public Subject Subject { get; set; }

            [XmlElement(ElementName = "Conditions", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public Conditions Conditions { get; set; }

            [XmlElement(ElementName = "AuthzDecisionStatement", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public AuthzDecisionStatement AuthzDecisionStatement { get; set; }

            [XmlElement(ElementName = "AuthnStatement", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public AuthnStatement AuthnStatement { get; set; }

            [XmlElement(ElementName = "AttributeStatement", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public AttributeStatement AttributeStatement { get; set; }

            /// <summary>
            /// The factories set ID and ID_2 to the same text. The assertion therefore carries the
            /// identifier twice: as an unqualified ID attribute and as wsu:Id.
            /// </summary>
            [XmlAttribute(AttributeName = "ID")]
            public string ID { get; set; }

            [XmlAttribute(AttributeName = "IssueInstant")]
            public string IssueInstant { get; set; }

            [XmlAttribute(AttributeName = "Version")]
            public string Version { get; set; }

            [XmlAttribute(AttributeName = "Id", Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd")]
            public string ID_2 { get; set; }

            [XmlAttribute(AttributeName = "schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
            public string SchemaLocation { get; set; }

            /// <summary>
            /// Saml, Wsu and Xsi map to attributes in the xmlns namespace. None of the factories in
            /// this file sets them, so they stay null and are not written. The prefix declarations
            /// come from SerializeToString instead.
            /// </summary>
            [XmlAttribute(AttributeName = "saml", Namespace = "http://www.w3.org/2000/xmlns/")]
            public string Saml { get; set; }

            [XmlAttribute(AttributeName = "wsu", Namespace = "http://www.w3.org/2000/xmlns/")]
            public string Wsu { get; set; }

            [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
            public string Xsi { get; set; }

            /// <summary>
            /// It creates the applicative assertion
            /// </summary>
            /// <param name="attributes">The assertion attributes (operator, organization, patient, nonce, digest and optional purpose, action, type of care, resource type, confidentiality and consent)</param>
            /// <returns>The serialized assertion</returns>
            internal static string CreateApplicativeAssertion(AssertionAttributes attributes)
            {
                // The ID is a fixed literal, so every applicative assertion built here has the
                // same identifier.
                Assertion applicativeAssertion = new Assertion();
                applicativeAssertion.ID = "applicative-assertion";
                // Format "s" gives yyyy-MM-ddTHH:mm:ss without a zone, and the appended Z marks
                // the time as UTC. That is correct because UtcNow is used. For example, at
                // 10:30:15 UTC this yields a time part of 10:10:15Z. Each UtcNow call reads the
                // clock again, so values built from it can fall on different seconds.
                applicativeAssertion.IssueInstant = DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z";
                applicativeAssertion.Version = "2.0";
                applicativeAssertion.ID_2 = "applicative-assertion";
                applicativeAssertion.SchemaLocation = "urn:oasis:names:tc:SAML:2.0:assertion saml-schema-assertion-2.0.xsd";
                // The issuer is a fixed literal, and all three factories use the same one.
                applicativeAssertion.Issuer = "MILLEWIN";
                applicativeAssertion.Subject = new Subject();
                // The operator id is written twice: here as the Subject NameID, and again below as
                // the subject-id attribute.
                applicativeAssertion.Subject.NameID = attributes.OperatorId;
                applicativeAssertion.Conditions = new Conditions();
                // The window opens 20 minutes before creation and closes one day after. For
                // example, creation at 10:30:00 UTC gives NotBefore 10:10:00Z and NotOnOrAfter
                // 10:30:00Z on the next day.
                applicativeAssertion.Conditions.NotBefore = DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z";
                applicativeAssertion.Conditions.NotOnOrAfter = DateTime.UtcNow.AddDays(1).ToString("s") + "Z";
                applicativeAssertion.AuthnStatement = new AuthnStatement();
                // AuthnInstant is back-dated by the same 20 minutes, so it matches NotBefore to
                // within the clock's movement between the two calls.
                applicativeAssertion.AuthnStatement.AuthnInstant = DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z";
                applicativeAssertion.AuthnStatement.AuthnContext = new AuthnContext();
                // Empty strings, not null, make both AuthnContext children appear as empty
                // elements.
                applicativeAssertion.AuthnStatement.AuthnContext.AuthnContextDecl = string.Empty;
                applicativeAssertion.AuthnStatement.AuthnContext.AuthenticatingAuthority = string.Empty;
                applicativeAssertion.AttributeStatement = new AttributeStatement();
                // The list is filled in a fixed order. Twelve attributes are always added first,
                // followed by up to six optional ones, so the statement holds between 12 and 18
                // Attribute elements.
                applicativeAssertion.AttributeStatement.Attribute = new List<Attribute>();
                Attribute attribute1 = new Attribute();
                attribute1.AttributeValue = new AttributeValue();
                // "xs:string" is plain text to the serializer. The xs prefix in it only resolves
                // because SerializeToString declares xs, and without that declaration the value
                // would name an undeclared prefix.
                attribute1.AttributeValue.Type = "xs:string";
                attribute1.AttributeValue.Text = "Millewin";
                attribute1.Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-id";
                attribute1.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute1);
                Attribute attribute2 = new Attribute();
                attribute2.AttributeValue = new AttributeValue();
                attribute2.AttributeValue.Type = "xs:string";
                attribute2.AttributeValue.Text = "WELLELIX S.R.L.";
                attribute2.Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-vendor";
                attribute2.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute2);
                Attribute attribute3 = new Attribute();
                attribute3.AttributeValue = new AttributeValue();
                attribute3.AttributeValue.Type = "xs:string";
                attribute3.AttributeValue.Text = "13.39";
                attribute3.Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-version";
                attribute3.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute3);
                Attribute attribute4 = new Attribute();
                attribute4.AttributeValue = new AttributeValue();
                attribute4.AttributeValue.Type = "xs:string";
                // Nonce, Created and AppDigest are copied from the caller without any checks. A
                // null value yields an AttributeValue with a type but no text.
                attribute4.AttributeValue.Text = attributes.Nonce;
                attribute4.Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-nonce";
                attribute4.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute4);
                Attribute attribute5 = new Attribute();
                attribute5.AttributeValue = new AttributeValue();
                attribute5.AttributeValue.Type = "xs:string";
                attribute5.AttributeValue.Text = attributes.Created;
                attribute5.Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-created";
                attribute5.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute5);
                Attribute attribute6 = new Attribute();
                attribute6.AttributeValue = new AttributeValue();
                attribute6.AttributeValue.Type = "xs:string";
                attribute6.AttributeValue.Text = attributes.AppDigest;
                attribute6.Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-digest";
                attribute6.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute6);
                Attribute attribute7 = new Attribute();
                attribute7.AttributeValue = new AttributeValue();
                attribute7.AttributeValue.Type = "xs:string";
                attribute7.AttributeValue.Text = attributes.OperatorId;
                attribute7.Name = "urn:oasis:names:tc:xacml:1.0:subject:subject-id";
                attribute7.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute7);
                Attribute attribute8 = new Attribute();
                attribute8.AttributeValue = new AttributeValue();
                attribute8.AttributeValue.Type = "xs:string";
                // Organization id and organization name become two separate attributes, both taken
                // from the caller.
                attribute8.AttributeValue.Text = attributes.OrganizationId;
                attribute8.Name = "urn:oasis:names:tc:xspa:1.0:subject:organization-id";
                attribute8.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute8);
                Attribute attribute9 = new Attribute();
                attribute9.AttributeValue = new AttributeValue();
                attribute9.AttributeValue.Type = "xs:string";
                attribute9.AttributeValue.Text = attributes.OrganizationName;
                attribute9.Name = "urn:oasis:names:tc:xspa:1.0:subject:organization";
                attribute9.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute9);
                Attribute attribute10 = new Attribute();
                attribute10.AttributeValue = new AttributeValue();
                attribute10.AttributeValue.Type = "xs:string";
                attribute10.AttributeValue.Text = attributes.Role;
                attribute10.Name = "urn:oasis:names:tc:xacml:2.0:subject:role";
                attribute10.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute10);
                Attribute attribute11 = new Attribute();
                attribute11.AttributeValue = new AttributeValue();
                attribute11.AttributeValue.Type = "xs:string";
                attribute11.AttributeValue.Text = attributes.PatientId;
                attribute11.Name = "urn:oasis:names:tc:xacml:1.0:resource:resource-id";
                attribute11.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute11);
                Attribute attribute12 = new Attribute();
                attribute12.AttributeValue = new AttributeValue();
                attribute12.AttributeValue.Type = "xs:string";
                // The locality is a fixed literal, while everything else in the twelve mandatory
                // attributes apart from the fixed application details comes from the caller.
                attribute12.AttributeValue.Text = "Studio Medico";
                attribute12.Name = "urn:oasis:names:tc:xspa:1.0:environment:locality";
                attribute12.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                applicativeAssertion.AttributeStatement.Attribute.Add(attribute12);
                // Each optional string attribute is added only when its value is neither null nor
                // empty. An empty string therefore leaves the attribute out completely, rather
                // than writing an empty value.
                if (!string.IsNullOrEmpty(attributes.PurposeOfUse))
                {
                    Attribute attributePurposeOfUse = new Attribute();
                    attributePurposeOfUse.AttributeValue = new AttributeValue();
                    attributePurposeOfUse.AttributeValue.Type = "xs:string";
                    attributePurposeOfUse.AttributeValue.Text = attributes.PurposeOfUse;
                    attributePurposeOfUse.Name = "urn:oasis:names:tc:xspa:1.0:subject:purposeofuse";
                    attributePurposeOfUse.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                    applicativeAssertion.AttributeStatement.Attribute.Add(attributePurposeOfUse);
                }
                if (!string.IsNullOrEmpty(attributes.ResourceAction))
                {
                    Attribute attributeResourceAction = new Attribute();
                    attributeResourceAction.AttributeValue = new AttributeValue();
                    attributeResourceAction.AttributeValue.Type = "xs:string";
                    attributeResourceAction.AttributeValue.Text = attributes.ResourceAction;
                    attributeResourceAction.Name = "urn:oasis:names:tc:xacml:1.0:action:action-id";
                    attributeResourceAction.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                    applicativeAssertion.AttributeStatement.Attribute.Add(attributeResourceAction);
                }
                if (!string.IsNullOrEmpty(attributes.TypeOfCare))
                {
                    Attribute attributeTypesOfCare = new Attribute();
                    attributeTypesOfCare.AttributeValue = new AttributeValue();
                    attributeTypesOfCare.AttributeValue.Type = "xs:string";
                    attributeTypesOfCare.AttributeValue.Text = attributes.TypeOfCare;
                    attributeTypesOfCare.Name = "urn:oasis:names:tc:fse:1.0:subject:typeofcare";
                    attributeTypesOfCare.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                    applicativeAssertion.AttributeStatement.Attribute.Add(attributeTypesOfCare);
                }
                if (!string.IsNullOrEmpty(attributes.ResourceType))
                {
                    Attribute attributeResourceType = new Attribute();
                    attributeResourceType.AttributeValue = new AttributeValue();
                    attributeResourceType.AttributeValue.Type = "xs:string";
                    attributeResourceType.AttributeValue.Text = attributes.ResourceType;
                    attributeResourceType.Name = "urn:oasis:names:tc:xspa:1.0:resource:hl7:type";
                    attributeResourceType.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                    applicativeAssertion.AttributeStatement.Attribute.Add(attributeResourceType);
                }
                // These two nullable values are added only when present. The text is whatever the
                // value's ToString returns, lowercased with the current culture's rules, so for
                // example a value whose text is "True" is written as "true".
                if (attributes.ConfidentialityCode.HasValue)
                {
                    Attribute attributeConfidentialityCode = new Attribute();
                    attributeConfidentialityCode.AttributeValue = new AttributeValue();
                    attributeConfidentialityCode.AttributeValue.Type = "xs:string";
                    attributeConfidentialityCode.AttributeValue.Text = attributes.ConfidentialityCode.ToString().ToLower();
                    attributeConfidentialityCode.Name = "urn:oasis:names:tc:xspa:1.0:resource:patient:hl7:confidentiality-code";
                    attributeConfidentialityCode.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                    applicativeAssertion.AttributeStatement.Attribute.Add(attributeConfidentialityCode);
                }
                if (attributes.Consent.HasValue)
                {
                    Attribute attributeResourceContentPartialData = new Attribute();
                    attributeResourceContentPartialData.AttributeValue = new AttributeValue();
                    attributeResourceContentPartialData.AttributeValue.Type = "xs:string";
                    attributeResourceContentPartialData.AttributeValue.Text = attributes.Consent.ToString().ToLower();
                    attributeResourceContentPartialData.Name = "urn:oasis:names:tc:xspa:1.0:resource:patient:consent";
                    attributeResourceContentPartialData.NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
                    applicativeAssertion.AttributeStatement.Attribute.Add(attributeResourceContentPartialData);
                }
                // The finished object is turned into a single-line string. The Authz statement was
                // never set, so it stays null and does not appear.
                return SerializeToString(applicativeAssertion);
            }

            /// <summary>
            /// It creates the identity assertion
            /// </summary>
            /// <param name="operatorId">The operator id</param>
            public static string CreateIdentityAssertion(string operatorId)
            {
                // Unlike the applicative assertion, the issue instant here is the current time and
                // is not back-dated. It therefore comes about 20 minutes after NotBefore and
                // AuthnInstant.
                Assertion identityAssertion = new Assertion() { ID = "identity-assertion" };
                identityAssertion.IssueInstant = DateTime.UtcNow.ToString("s") + "Z";
                identityAssertion.Version = "2.0";
                identityAssertion.ID_2 = "identity-assertion";
                identityAssertion.SchemaLocation = "urn:oasis:names:tc:SAML:2.0:assertion saml-schema-assertion-2.0.xsd";
                identityAssertion.Issuer = "MILLEWIN";
                identityAssertion.Subject = new Subject();
                identityAssertion.Subject.NameID = operatorId;
                identityAssertion.Conditions = new Conditions();
                identityAssertion.Conditions.NotBefore = DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z";
                identityAssertion.Conditions.NotOnOrAfter = DateTime.UtcNow.AddDays(1).ToString("s") + "Z";
                identityAssertion.AuthnStatement = new AuthnStatement();
                identityAssertion.AuthnStatement.AuthnInstant = DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z";
                identityAssertion.AuthnStatement.AuthnContext = new AuthnContext();
                identityAssertion.AuthnStatement.AuthnContext.AuthnContextDecl = string.Empty;
                identityAssertion.AuthnStatement.AuthnContext.AuthenticatingAuthority = string.Empty;
                // Null is already the default value. Setting it here keeps the attribute statement
                // out of the XML, so this assertion carries only Issuer, Subject, Conditions and
                // the AuthnStatement.
                identityAssertion.AttributeStatement = null;
                return SerializeToString(identityAssertion);
            }

            /// <summary>
            /// It creates the authorization assertion
            /// </summary>
            /// <param name="operatorId">The operator id</param>
            public static string CreateAuthorizationAssertion(string operatorId)
            {
                // Built in the same way as the identity assertion, except that an
                // AuthzDecisionStatement takes the place of the AuthnStatement. The AuthnStatement
                // is left null and is therefore not written.
                Assertion authorizationAssertion = new Assertion() { ID = "authorization-assertion" };
                authorizationAssertion.IssueInstant = DateTime.UtcNow.ToString("s") + "Z";
                authorizationAssertion.Version = "2.0";
                authorizationAssertion.ID_2 = "authorization-assertion";
                authorizationAssertion.SchemaLocation = "urn:oasis:names:tc:SAML:2.0:assertion saml-schema-assertion-2.0.xsd";
                authorizationAssertion.Issuer = "MILLEWIN";
                authorizationAssertion.Subject = new Subject();
                authorizationAssertion.Subject.NameID = operatorId;
                authorizationAssertion.Conditions = new Conditions();
                authorizationAssertion.Conditions.NotBefore = DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z";
                authorizationAssertion.Conditions.NotOnOrAfter = DateTime.UtcNow.AddDays(1).ToString("s") + "Z";
                authorizationAssertion.AuthzDecisionStatement = new AuthzDecisionStatement();
                // Decision and Resource are fixed literals. The decision is always written as
                // Permit, whatever the operator id.
                authorizationAssertion.AuthzDecisionStatement.Decision = "Permit";
                authorizationAssertion.AuthzDecisionStatement.Resource = "Idocument";
                // Action carries only its Namespace attribute and has no text content, so it is
                // written as an empty saml:Action element.
                authorizationAssertion.AuthzDecisionStatement.Action = new Action();
                authorizationAssertion.AuthzDecisionStatement.Action.Namespace = "http://fse-documents.example:8181/FSE/IDocumentService";
                authorizationAssertion.AttributeStatement = null;
                return SerializeToString(authorizationAssertion);
            }

            /// <summary>
            /// It serialize the assertion in a string
            /// </summary>
            /// <param name="value">The assertion</param>
            public static string SerializeToString(Assertion value)
            {
                // The serializer is built for the runtime type of the value. A null argument fails
                // here, before anything is written.
                var serializer = new System.Xml.Serialization.XmlSerializer(value.GetType());
                var settings = new System.Xml.XmlWriterSettings();
                // No indentation and no XML declaration: the output is one line that starts
                // directly with the saml:Assertion element.
                settings.Indent = false;
                // With Replace handling and empty NewLineChars, any line breaks inside element
                // text are written as nothing, which keeps the fragment on one line.
                settings.NewLineHandling = System.Xml.NewLineHandling.Replace;
                settings.NewLineChars = "";
                settings.OmitXmlDeclaration = true;
                // Passing explicit namespaces fixes the saml, wsu, xsi and xs prefixes. It also stops
                // the serializer from adding its default xsi and xsd declarations.
                XmlSerializerNamespaces ns1 = new XmlSerializerNamespaces();
                // All of the nested types live in the assertion namespace, so every element is
                // written with this prefix, for example saml:Assertion and saml:Attribute.
                ns1.Add("saml", "urn:oasis:names:tc:SAML:2.0:assertion");
                ns1.Add("wsu", @"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
                ns1.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // The xs declaration is needed only by the "xs:string" text in AttributeValue,
                // since no element or attribute here is in the XML Schema namespace itself.
                ns1.Add("xs", "http://www.w3.org/2001/XMLSchema");
                using (var stringWriter = new System.IO.StringWriter())
                using (var xmlWriter = System.Xml.XmlWriter.Create(stringWriter, settings))
                {
                    // Serialize flushes the XmlWriter when it finishes, so the StringWriter
                    // already holds the whole fragment when it is read on the next line.
                    serializer.Serialize(xmlWriter, value, ns1);
                    return stringWriter.ToString();
                }
            }
        }
    }
}
