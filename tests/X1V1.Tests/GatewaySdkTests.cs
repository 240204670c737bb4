using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Eu.Teltaza.X1V1Gateway;
using X1V1GatewayServer;
using Xunit;

namespace X1V1.Tests
{
    public class GatewaySdkTests
    {
        [Fact]
        public void SecurityTokenIsIssuedForTheUser()
        {
            string url = Loopback.NewUrl();
            using (new X1V1GatewayStub(url, new Dictionary<string, string> { { "RSSMRA80A01H501U", "secret" } }))
            {
                var client = new X1V1XDSbManager();
                client.SecurityEndpoint = new EndpointConfiguration(url, SoapVersion.SOAP12, 10000);
                client.WebServiceEndpoint = new EndpointConfiguration(url, SoapVersion.SOAP12, 10000);

                X1V1SecurityToken token = client.RequestSecurityToken("RSSMRA80A01H501U", "secret", SAMLVersion.SAML20);
                client.SecurityToken = token;
                X1V1SecurityToken role = client.AttributeAuthorityQuery("RSSMRA80A01H501U", "MMG");

                Assert.Equal("RSSMRA80A01H501U", token.Username);
                Assert.False(token.IsExpired);
                Assert.Contains("RSSMRA80A01H501U", token.Assertion);
                Assert.Equal("RSSMRA80A01H501U", role.Username);
                Assert.Contains(">MMG<", role.Assertion);
            }
        }

        [Fact]
        public void AuthorComparesWithNullForTheQueryFilter()
        {
            // FindDocuments sends the author filter only when it is != null.
            XDSbAuthor none = null;
            var author = new XDSbAuthor { Id = "RSSMRA80A01H501U" };

            Assert.True(author != null);
            Assert.False(author == null);
            Assert.True(none == null);
        }

        [Fact]
        public void DepositedDocumentIsFoundAndRetrieved()
        {
            string url = Loopback.NewUrl();
            using (new X1V1GatewayStub(url, new Dictionary<string, string> { { "RSSMRA80A01H501U", "secret" } }))
            {
                var client = new X1V1XDSbManager();
                client.SecurityEndpoint = new EndpointConfiguration(url, SoapVersion.SOAP12, 10000);
                client.WebServiceEndpoint = new EndpointConfiguration(url, SoapVersion.SOAP12, 10000);
                client.SecurityToken = client.RequestSecurityToken("RSSMRA80A01H501U", "secret", SAMLVersion.SAML20);
                var set = new XDSbDocumentSet { SourceId = "2.16.840.1.113883.2.9.2.80", SubmissionUniqueId = "2.16.840.1.113883.2.9.2.80.4.1" };
                var document = new XDSbDocument { FileByteStream = System.Text.Encoding.UTF8.GetBytes("<ClinicalDocument/>"), mimeType = "text/xml", DocumentUniqueId = "2.16.840.1.113883.2.9.2.80.4.4^DOC0001" };
                document.patientId.ID = "VRDLGU70B02F205X";
                document.patientId.AuthorityDomainId = "2.16.840.1.113883.2.9.4.3.2";
                set.DocumentEntries.Add(document);

                client.ProvideAndRegisterDocumentSet(set);
                var filter = new XDSbStoredQueryFilter();
                filter.XDSDocumentEntryPatientId.ID = "VRDLGU70B02F205X";
                filter.XDSDocumentEntryPatientId.AuthorityDomainId = "2.16.840.1.113883.2.9.4.3.2";
                var found = client.FindDocuments(filter);
                // A stored query, and GetDocuments, asked for ObjectRefs answer each matching entry's id.
                var refs = client.RegistryStoredQuery(filter, "urn:uuid:14d4debf-8f97-4251-9a74-a90016b0af0d", XDSbQueryReturnType.ObjectRef);
                var reference = client.GetDocuments(new XDSbStoredQueryFilter { XDSDocumentEntryUniqueId = "2.16.840.1.113883.2.9.2.80.4.4^DOC0001" }, null, XDSbQueryReturnType.ObjectRef);
                filter.XDSDocumentEntryPatientId.ID = "BNCGVN75C41L219Y";
                var none = client.FindDocuments(filter);
                XDSbDocument retrieved = client.RetrieveDocumentSet("2.16.840.1.113883.2.9.2.80.4.4^DOC0001", "2.16.840.1.113883.2.9.2.80.4.2");

                Assert.Single(found);
                Assert.Equal("2.16.840.1.113883.2.9.2.80.4.4^DOC0001", found[0].DocumentUniqueId);
                Assert.Equal(XDSbStatus.Approved, found[0].Status);
                Assert.Equal(found[0].extrinsicObjectId, Assert.Single(refs).extrinsicObjectId);
                Assert.Equal(found[0].extrinsicObjectId, reference.extrinsicObjectId);
                // No document: the SDK answers null, not an empty list.
                Assert.Null(none);
                Assert.Equal("<ClinicalDocument/>", System.Text.Encoding.UTF8.GetString(retrieved.FileByteStream));
                Assert.Equal("text/xml", retrieved.mimeType);
            }
        }

        [Fact]
        public void UserWithItsPropertiesSurvivesBinarySerialization()
        {
            // As X1V1UserManager fills a user from the server's reply.
            var user = new X1V1User { dn = "cn=RSSMRA80A01H501U" };
            user.Properties.Add("mail", "mario.rossi@example.it");
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, user);
                stream.Position = 0;
                var copy = (X1V1User)formatter.Deserialize(stream);

                Assert.Equal("mario.rossi@example.it", copy.Properties["mail"]);
            }
        }

        [Fact]
        public void AssertionSignedWithAnUntrustedCertificateIsNotValid()
        {
            // A self-signed certificate that no authority issued and no store trusts, carried in the signature's KeyInfo.
            var certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "untrusted.pfx"), "");
            var assertion = new XmlDocument { PreserveWhitespace = true };
            assertion.LoadXml("<saml:Assertion xmlns:saml=\"urn:oasis:names:tc:SAML:2.0:assertion\" ID=\"A1\"><saml:Subject><saml:NameID>RSSMRA80A01H501U</saml:NameID></saml:Subject></saml:Assertion>");
            var signed = new SignedXml(assertion) { SigningKey = certificate.PrivateKey, KeyInfo = new KeyInfo() };
            var reference = new Reference("");
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signed.AddReference(reference);
            signed.KeyInfo.AddClause(new KeyInfoX509Data(certificate));
            signed.ComputeSignature();
            assertion.DocumentElement.AppendChild(assertion.ImportNode(signed.GetXml(), true));

            Assert.False(X1V1GatewayClientBase.CheckSignature(assertion.OuterXml));
        }
    }
}
