/*
 * Builds SAML 2.0 assertions as single-line XML strings through XmlSerializer. The nested classes
 * mirror the assertion's element tree: simple values become XML attributes and child objects
 * become child elements in the SAML assertion namespace. Each of the three Create methods fills
 * one Assertion object and passes it to SerializeToString. Every Assertion gets a fixed ID, an
 * Issuer, a Subject built from the operator id, and a validity window taken from the current UTC
 * time. Properties left null are omitted from the output, so the statements each factory sets
 * decide which elements appear.
 */
using System.Collections.Generic;
using System.IO;

using System.Xml;
using System.Xml.Serialization;

namespace PridaLix.ServiceConnector
{
    /// <summary>
    /// Has no members of its own and only groups the nested serializable types, so callers reach
    /// the factories as SamlAssertion.Assertion.
    /// </summary>
    public class SamlAssertion
    {
        /// <summary>
        /// Carries the principal as the NameID text; every factory fills it with the operator id it
        /// receives.
        /// </summary>
        [XmlRoot(ElementName = "Subject", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class Subject
        {
            [XmlElement(ElementName = "NameID", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public string NameID { get; set; }
        }

        /// <summary>
        /// Validity window. Both bounds are kept as preformatted strings, so the text the factories
        /// build (UTC to the second plus a trailing Z) is written unchanged rather than being
        /// formatted by the serializer.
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
        /// Only CreateAuthorizationAssertion sets this statement; in the other factories it stays
        /// null and no element is written.
        /// </summary>
        [XmlRoot(ElementName = "AuthzDecisionStatement", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class AuthzDecisionStatement
        {
            [XmlElement(ElementName = "Action", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public Action Action { get; set; }
            /// <summary>
            /// Decision and Resource are free strings; the only factory that sets them uses a
            /// Permit decision and a constant resource name.
            /// </summary>
            [XmlAttribute(AttributeName = "Decision")]
            public string Decision { get; set; }
            [XmlAttribute(AttributeName = "Resource")]
            public string Resource { get; set; }
        }

        /// <summary>
        /// The factories that create this object set both children to empty strings, and
        /// XmlSerializer writes an empty string as an empty element, whereas a null would be
        /// dropped.
        /// </summary>
        [XmlRoot(ElementName = "AuthnContext", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class AuthnContext
        {
            [XmlElement(ElementName = "AuthnContextDecl", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public string AuthnContextDecl { get; set; }
            [XmlElement(ElementName = "AuthenticatingAuthority", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public string AuthenticatingAuthority { get; set; }
        }

        /// <summary>
        /// Set by the identity and applicative factories, which both put AuthnInstant 20 minutes
        /// before the current time, the same instant as NotBefore.
        /// </summary>
        [XmlRoot(ElementName = "AuthnStatement", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class AuthnStatement
        {
            [XmlElement(ElementName = "AuthnContext", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public AuthnContext AuthnContext { get; set; }
            /// <summary>
            /// Kept as a string, so the serializer writes the caller's formatting exactly.
            /// </summary>
            [XmlAttribute(AttributeName = "AuthnInstant")]
            public string AuthnInstant { get; set; }
        }

        [XmlRoot(ElementName = "AttributeValue", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class AttributeValue
        {
            /// <summary>
            /// Serialized as xsi:type. The "xs:string" value uses the "xs" prefix that
            /// SerializeToString declares beside saml, wsu and xsi.
            /// </summary>
            [XmlAttribute(AttributeName = "type", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
            public string Type { get; set; }
            /// <summary>
            /// The value becomes the element's text content; XmlSerializer escapes characters such
            /// as &amp; and &lt; on output, and a null Text leaves the element empty while it still
            /// carries its type attribute.
            /// </summary>
            [XmlText]
            public string Text { get; set; }
        }

        /// <summary>
        /// Models a single-valued attribute: one AttributeValue child, with Name holding the
        /// attribute's URN and NameFormat marking that name as a URI.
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
            /// Because XmlElement sits on a list, each item becomes a sibling saml:Attribute
            /// element directly under AttributeStatement, with no wrapper element and in list
            /// order.
            /// </summary>
            [XmlElement(ElementName = "Attribute", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
            public List<Attribute> Attribute { get; set; }
        }

        /// <summary>
        /// Only the Namespace attribute is modelled; the element carries no text.
        /// </summary>
        [XmlRoot(ElementName = "Action", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class Action
        {
            [XmlAttribute(AttributeName = "Namespace")]
            public string Namespace { get; set; }
        }

        /// <summary>
        /// Root type handed to XmlSerializer. Element properties are written in the order they are
        /// declared, so Issuer, Subject, Conditions and then the statements appear in that
        /// sequence.
        /// </summary>
        [XmlRoot(ElementName = "Assertion", Namespace = "urn:oasis:names:tc:SAML:2.0:assertion")]
        public class Assertion
        {
            /// <summary>
            /// Written as plain element text; all three factories use the same constant issuer
            /// string.
            /// </summary>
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
            /// Unqualified ID attribute. The factories give it the same fixed text as ID_2, for
            /// example identity-assertion, so every assertion of one kind carries the same
            /// identifier.
            /// </summary>
            [XmlAttribute(AttributeName = "ID")]
            public string ID { get; set; }
            [XmlAttribute(AttributeName = "IssueInstant")]
            public string IssueInstant { get; set; }
            [XmlAttribute(AttributeName = "Version")]
            public string Version { get; set; }
            /// <summary>
            /// Holds the same value as ID but is written as the wsu-qualified Id attribute, which
            /// SignedXmlWithId's wsu:Id fallback can resolve when signature references point at it.
            /// </summary>
            [XmlAttribute(AttributeName = "Id", Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd")]
            public string ID_2 { get; set; }
            /// <summary>
            /// Set to the SAML namespace paired with a schema file name; it comes out as
            /// xsi:schemaLocation because SerializeToString declares the xsi prefix.
            /// </summary>
            [XmlAttribute(AttributeName = "schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
            public string SchemaLocation { get; set; }
            [XmlAttribute(AttributeName = "saml", Namespace = "http://www.w3.org/2000/xmlns/")]
            public string Saml { get; set; }
            [XmlAttribute(AttributeName = "wsu", Namespace = "http://www.w3.org/2000/xmlns/")]
            public string Wsu { get; set; }
            [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
            public string Xsi { get; set; }

            /// <summary>
            /// Builds the fullest assertion: twelve attributes are always listed, then up to seven
            /// more are added only when the matching input is non-empty or non-null, and the
            /// serialized XML is returned. IssueInstant, NotBefore and AuthnInstant are all 20
            /// minutes in the past, and NotOnOrAfter is one day ahead; for example, at 10:30:00 UTC
            /// the first three read 10:10:00Z. A null attributes argument throws
            /// NullReferenceException at the first property read.
            /// </summary>
            internal static string CreateApplicativeAssertion(AssertionAttributes attributes)
            {
                // The "s" format gives sortable, seconds-precision time with no zone marker, so
                // "Z" is appended by hand; this is correct because every value is read from
                // UtcNow.
                var result = new Assertion
                {
                    ID = "applicative-assertion",
                    IssueInstant = System.DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z",
                    Version = "2.0",
                    ID_2 = "applicative-assertion",
                    SchemaLocation = "urn:oasis:names:tc:SAML:2.0:assertion saml-schema-assertion-2.0.xsd",
                    Issuer = "SYLENOR",
                    Subject = new Subject { NameID = attributes.OperatorId },
                    Conditions = new Conditions
                    {
                        NotBefore = System.DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z",
                        NotOnOrAfter = System.DateTime.UtcNow.AddDays(1).ToString("s") + "Z"
                    },
                    AuthnStatement = new AuthnStatement
                    {
                        AuthnInstant = System.DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z",
                        AuthnContext = new AuthnContext
                        {
                            AuthnContextDecl = string.Empty,
                            AuthenticatingAuthority = string.Empty
                        },
                    },
                    AttributeStatement = new AttributeStatement
                    {
                        Attribute = new List<Attribute>(),
                    },
                };

                // a1 to a3 and a12 carry fixed literal values, and the rest take their text from
                // the attributes argument; a null input string here still writes the attribute,
                // with an empty value.
                Attribute a1 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = "Sylenor"
                    },
                    Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-id",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                // The order of the Add calls fixes the order of the saml:Attribute elements in the
                // output.
                result.AttributeStatement.Attribute.Add(a1);

                Attribute a2 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = "WELLELIX S.R.L."
                    },
                    Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-vendor",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a2);

                Attribute a3 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = "13.39"
                    },
                    Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-version",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a3);

                // Nonce, Created and AppDigest are copied verbatim, with no format check at this
                // point.
                Attribute a4 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = attributes.Nonce
                    },
                    Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-nonce",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a4);

                Attribute a5 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = attributes.Created
                    },
                    Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-created",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a5);

                Attribute a6 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = attributes.AppDigest
                    },
                    Name = "urn:oasis:names:tc:sist:1.0:subject:subject-application-digest",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a6);

                // subject-id depends on Permission. Without a Permission it names the operator,
                // otherwise the patient. For example, with OperatorId OP1 and PatientId P9,
                // Permission "" gives OP1 and Permission "x" gives P9.
                Attribute a7 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = string.IsNullOrEmpty(attributes.Permission) ? attributes.OperatorId : attributes.PatientId
                    },
                    Name = "urn:oasis:names:tc:xacml:1.0:subject:subject-id",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a7);

                // Organization id and name are always emitted, even when empty, unlike the
                // optional attributes further down.
                Attribute a8 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = attributes.OrganizationId
                    },
                    Name = "urn:oasis:names:tc:xspa:1.0:subject:organization-id",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a8);

                Attribute a9 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = attributes.OrganizationName
                    },
                    Name = "urn:oasis:names:tc:xspa:1.0:subject:organization",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a9);

                // Role is copied as given and is always present.
                Attribute a10 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = attributes.Role
                    },
                    Name = "urn:oasis:names:tc:xacml:2.0:subject:role",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a10);

                // resource-id is always the patient id, whatever Permission holds.
                Attribute a11 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = attributes.PatientId
                    },
                    Name = "urn:oasis:names:tc:xacml:1.0:resource:resource-id",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a11);

                // Fixed locality value that does not depend on input.
                Attribute a12 = new Attribute
                {
                    AttributeValue = new AttributeValue
                    {
                        Type = "xs:string",
                        Text = "Studio Medico"
                    },
                    Name = "urn:oasis:names:tc:xspa:1.0:environment:locality",
                    NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                };
                result.AttributeStatement.Attribute.Add(a12);

                // Each optional attribute below is appended only when its input is present, after
                // the twelve fixed ones and in this order. An absent input therefore removes the
                // whole saml:Attribute element instead of writing an empty value.
                if (!string.IsNullOrEmpty(attributes.PurposeOfUse))
                {
                    Attribute a = new Attribute
                    {
                        AttributeValue = new AttributeValue
                        {
                            Type = "xs:string",
                            Text = attributes.PurposeOfUse
                        },
                        Name = "urn:oasis:names:tc:xspa:1.0:subject:purposeofuse",
                        NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                    };
                    result.AttributeStatement.Attribute.Add(a);
                }

                // ResourceAction becomes the action-id attribute when supplied.
                if (!string.IsNullOrEmpty(attributes.ResourceAction))
                {
                    Attribute a = new Attribute
                    {
                        AttributeValue = new AttributeValue
                        {
                            Type = "xs:string",
                            Text = attributes.ResourceAction
                        },
                        Name = "urn:oasis:names:tc:xacml:1.0:action:action-id",
                        NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                    };
                    result.AttributeStatement.Attribute.Add(a);
                }

                // TypeOfCare follows the same present-or-omitted rule.
                if (!string.IsNullOrEmpty(attributes.TypeOfCare))
                {
                    Attribute a = new Attribute
                    {
                        AttributeValue = new AttributeValue
                        {
                            Type = "xs:string",
                            Text = attributes.TypeOfCare
                        },
                        Name = "urn:oasis:names:tc:fse:1.0:subject:typeofcare",
                        NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                    };
                    result.AttributeStatement.Attribute.Add(a);
                }

                // ResourceType is added as the resource type attribute only when non-empty.
                if (!string.IsNullOrEmpty(attributes.ResourceType))
                {
                    Attribute a = new Attribute
                    {
                        AttributeValue = new AttributeValue
                        {
                            Type = "xs:string",
                            Text = attributes.ResourceType
                        },
                        Name = "urn:oasis:names:tc:xspa:1.0:resource:hl7:type",
                        NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                    };
                    result.AttributeStatement.Attribute.Add(a);
                }

                // Tested only against null, not for emptiness. The value's ToString() is
                // lower-cased, so the output is lower case whatever the casing of the source text.
                if (attributes.ConfidentialityCode != null)
                {
                    Attribute a = new Attribute
                    {
                        AttributeValue = new AttributeValue
                        {
                            Type = "xs:string",
                            Text = attributes.ConfidentialityCode.ToString().ToLower()
                        },
                        Name = "urn:oasis:names:tc:xspa:1.0:resource:patient:hl7:confidentiality-code",
                        NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                    };
                    result.AttributeStatement.Attribute.Add(a);
                }

                // Consent follows the same rule: a null check, then lower-cased ToString().
                if (attributes.Consent != null)
                {
                    Attribute a = new Attribute
                    {
                        AttributeValue = new AttributeValue
                        {
                            Type = "xs:string",
                            Text = attributes.Consent.ToString().ToLower()
                        },
                        Name = "urn:oasis:names:tc:xspa:1.0:resource:patient:consent",
                        NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                    };
                    result.AttributeStatement.Attribute.Add(a);
                }

                // Permission comes last. Its presence also decided above whether subject-id holds
                // the operator or the patient.
                if (!string.IsNullOrEmpty(attributes.Permission))
                {
                    Attribute a = new Attribute
                    {
                        AttributeValue = new AttributeValue
                        {
                            Type = "xs:string",
                            Text = attributes.Permission
                        },
                        Name = "urn:oasis:names:tc:xspa:1.0:subject:hl7:permission",
                        NameFormat = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                    };
                    result.AttributeStatement.Attribute.Add(a);
                }
                // Hands the fully built object to the shared serializer; nothing is cached between
                // calls.
                return SerializeToString(result);
            }

            /// <summary>
            /// Builds an assertion with only a subject, conditions and an authentication statement.
            /// IssueInstant is the current time, not backdated as in the applicative assertion.
            /// NotBefore and AuthnInstant are 20 minutes earlier, and NotOnOrAfter is a day ahead.
            /// </summary>
            public static string CreateIdentityAssertion(string operatorId)
            {
                // At 10:30:00 UTC this gives IssueInstant 10:30:00Z, NotBefore 10:10:00Z and
                // NotOnOrAfter at the same time on the next day.
                var result = new Assertion
                {
                    ID = "identity-assertion",
                    IssueInstant = System.DateTime.UtcNow.ToString("s") + "Z",
                    Version = "2.0",
                    ID_2 = "identity-assertion",
                    SchemaLocation = "urn:oasis:names:tc:SAML:2.0:assertion saml-schema-assertion-2.0.xsd",
                    Issuer = "SYLENOR",
                    Subject = new Subject { NameID = operatorId },
                    Conditions = new Conditions
                    {
                        NotBefore = System.DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z",
                        NotOnOrAfter = System.DateTime.UtcNow.AddDays(1).ToString("s") + "Z"
                    },
                    AuthnStatement = new AuthnStatement
                    {
                        AuthnInstant = System.DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z",
                        AuthnContext = new AuthnContext
                        {
                            AuthnContextDecl = string.Empty,
                            AuthenticatingAuthority = string.Empty
                        },
                    },
                    AttributeStatement = null,
                };

                // AttributeStatement and AuthzDecisionStatement are null here, so neither appears
                // in the XML.
                return SerializeToString(result);
            }

            /// <summary>
            /// Pairs the subject and validity window with a fixed Permit decision statement instead
            /// of authentication or attribute statements. The resource and action namespace are
            /// constants, so only operatorId and the clock vary between calls.
            /// </summary>
            public static string CreateAuthorizationAssertion(string operatorId)
            {
                // No AuthnStatement is set, so the output holds Issuer, Subject, Conditions and
                // the decision statement only.
                Assertion result = new Assertion
                {
                    ID = "authorization-assertion",
                    IssueInstant = System.DateTime.UtcNow.ToString("s") + "Z",
                    Version = "2.0",
                    ID_2 = "authorization-assertion",
                    SchemaLocation = "urn:oasis:names:tc:SAML:2.0:assertion saml-schema-assertion-2.0.xsd",
                    Issuer = "SYLENOR",
                    Subject = new Subject { NameID = operatorId },
                    Conditions = new Conditions
                    {
                        NotBefore = System.DateTime.UtcNow.AddMinutes(-20).ToString("s") + "Z",
                        NotOnOrAfter = System.DateTime.UtcNow.AddDays(1).ToString("s") + "Z"
                    },
                    AuthzDecisionStatement = new AuthzDecisionStatement
                    {
                       Decision = "Permit",
                       Resource = "Idocument",
                       Action = new Action
                       {
                           Namespace = "http://documents.health-region.example:8181/FSE/IDocumentService"
                       }
                    },
                    AttributeStatement = null,
                };

                // The null AttributeStatement is left out of the serialized text.
                return SerializeToString(result);
            }

            /// <summary>
            /// Serializes using the runtime type of value, so a null value throws
            /// NullReferenceException at GetType before anything is written.
            /// </summary>
            public static string SerializeToString(Assertion value)
            {
                var serializer = new XmlSerializer(value.GetType());

                // No indentation and empty NewLineChars keep the whole assertion on one line.
                // Omitting the XML declaration also keeps the StringWriter's UTF-16 encoding name
                // out of the result.
                var settings = new XmlWriterSettings { Indent = false, NewLineHandling = NewLineHandling.Replace, NewLineChars = "", OmitXmlDeclaration = true };
                // Declaring these four prefixes on the root makes elements come out as saml:...,
                // ID_2 as wsu:Id and the type attributes as xsi:type, and lets the xs:string
                // values resolve, instead of using generated prefixes.
                var ns = new XmlSerializerNamespaces();
                ns.Add("saml", "urn:oasis:names:tc:SAML:2.0:assertion");
                ns.Add("wsu", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
                ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                ns.Add("xs", "http://www.w3.org/2001/XMLSchema");

                // The XmlWriter wraps the StringWriter and, because the using blocks unwind in
                // reverse order, is disposed before it.
                using (var stringWriter = new StringWriter())
                using (var writer = XmlWriter.Create(stringWriter, settings))
                {
                    serializer.Serialize(writer, value, ns);
                    return stringWriter.ToString();
                }
            }
        }
    }
}
