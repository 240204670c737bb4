using System.Collections.Generic;
using Microsoft.Win32;
using X1V1GatewayServer;
using Xunit;

namespace X1V1.Tests
{
    /// <summary>
    /// One stand-in for the class: the connection gateway keeps a user's token for the whole process (the host's token
    /// manager), so every test must talk to the gateway that issued it.
    /// </summary>
    public class GatewayFixture : System.IDisposable
    {
        public readonly string Url = Loopback.NewUrl();
        public readonly X1V1GatewayStub Gateway;

        public GatewayFixture()
        {
            Gateway = new X1V1GatewayStub(Url, new Dictionary<string, string> { { "RSSMRA80A01H501U", "secret" }, { "BNCGVN75C41L219Y", "right" } });
            DocumentSenderTests.PointSettingsAt(Url);
        }

        public void Dispose() { Gateway.Dispose(); }
    }

    public class DocumentSenderTests : IClassFixture<GatewayFixture>
    {
        private readonly GatewayFixture fixture;

        public DocumentSenderTests(GatewayFixture fixture) { this.fixture = fixture; }

        private const string Project = "X1V1TEST";

        /// <summary>The gateway's settings (WsImpl_&lt;project&gt;, as X1V1GatewayUtils reads them) pointing at the stand-in.</summary>
        internal static void PointSettingsAt(string url)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\WsImpl_" + Project))
            {
                key.SetValue("Ws_EndpointBase_Security", url);
                key.SetValue("Ws_Endpoint_DOREQUESTSECURITYTOKEN", url);
                key.SetValue("Ws_Endpoint_DOLOGIN", url);
                key.SetValue("Ws_SAMLVersion_DOREQUESTSECURITYTOKEN", "SAML20");
                key.SetValue("Ws_SOAPVersion_DOREQUESTSECURITYTOKEN", "SOAP12");
                key.SetValue("Ws_SAMLVersion_DOLOGIN", "SAML20");
                key.SetValue("Ws_Timeout_DOREQUESTSECURITYTOKEN", "10000");
                key.SetValue("SSL_ForceSsl3Protocol", "false");
                // The patient search (X1V1Common.SAAAC), sent as a plain SOAP request
                key.SetValue("Ws_Endpoint_SAAAC", url);
                key.SetValue("Ws_SOAPVersion_SAAAC", "SOAP12");
                key.SetValue("Ws_Timeout_SAAAC", "10000");
                key.SetValue("Ws_SOAPAction_SAAAC", "urn:hl7-org:v3:PRPA_IN201305UV02");
                // The document deposit (ITI-41, call code 2.2.1.1)
                key.SetValue("Ws_Endpoint_2.2.1.1", url);
                key.SetValue("Ws_SOAPVersion_2.2.1.1", "SOAP12");
                key.SetValue("Ws_Timeout_2.2.1.1", "10000");
            }
        }

        [Fact]
        public void LoginFullGetsTheTokenFromTheGateway()
        {
            var gateway = fixture.Gateway;
            {
                var sender = new global::X1V1.X1V1();
                Assert.True(sender.Init(Project, "EMILIA-ROMAGNA"));

                LoginResponse response = sender.LoginFull("RSSMRA80A01H501U", "secret");

                Assert.Equal(LoginResponse.OK, response);
                Assert.Contains("RSSMRA80A01H501U", sender.GetToken("RSSMRA80A01H501U", "secret"));
            }
        }

        [Fact]
        public void LoginFullWithAWrongPasswordIsRefused()
        {
            var sender = new global::X1V1.X1V1();
            sender.Init(Project, "EMILIA-ROMAGNA");

            Assert.Equal(LoginResponse.AUTH_FAILED, sender.LoginFull("BNCGVN75C41L219Y", "wrong"));
        }

        /// <summary>The string-RPC of the chat back-end (214): Init, then the extended login, by function name.</summary>
        [Fact]
        public void LocalWrapperLogsInThroughFunc()
        {
            var wrapper = new LocalWrapper("LocalWrapper.log4net.xml");
            var init = new RGRegoleFuncProt();
            init.AddParamByRef(Project);
            init.AddParamByRef("EMILIA-ROMAGNA");
            init.AddParamByRef(string.Empty);
            var login = new RGRegoleFuncProt();
            login.AddParamByRef("RSSMRA80A01H501U");
            login.AddParamByRef("secret");
            login.AddParamByRef(string.Empty);

            RGRegoleFuncProt initDone = RGRegoleFuncProt.Deserialize(wrapper.FUNC("Init", init.Serialize()));
            RGRegoleFuncProt loginDone = RGRegoleFuncProt.Deserialize(wrapper.FUNC("LoginExtended", login.Serialize()));

            Assert.Equal(true, initDone.RetValue);
            Assert.Equal((int)LoginResponse.OK, loginDone.RetValue);
        }

        internal const string Metadata =
            "<Richiesta><SubmitObjectsRequest xmlns=\"urn:ihe:iti:xds-b:2007\"><RegistryObjectList xmlns=\"urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0\">" +
            "<RegistryPackage id=\"SubmissionSet01\" objectType=\"urn:uuid:7edca82f-054d-47f2-a032-9b2a5b5186c1\">" +
            "<Slot name=\"sourceId\"><ValueList><Value>2.16.840.1.113883.2.9.2.80</Value></ValueList></Slot>" +
            "<ExternalIdentifier identificationScheme=\"urn:uuid:96fdda7c-d067-4183-912e-bf5ee74998a8\" value=\"2.16.840.1.113883.2.9.2.80.4.1\"/>" +
            "<ExternalIdentifier identificationScheme=\"urn:uuid:58a6f841-87b3-4a3e-92fd-a8ffeff98427\" value=\"CF&amp;amp;IT&amp;#x2D;VRDLGU70B02F205X^^^&amp;amp;2.16.840.1.113883.2.9.4.3.2&amp;amp;ISO\"/>" +
            "<ExternalIdentifier identificationScheme=\"urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab\" value=\"2.16.840.1.113883.2.9.2.80.4.4^DOC0001\"/>" +
            "</RegistryPackage></RegistryObjectList></SubmitObjectsRequest></Richiesta>";

        [Fact]
        public void SendDocumentWithAttachmentDepositsIt()
        {
            var gateway = fixture.Gateway;
            {
                var sender = new global::X1V1.X1V1();
                sender.Init(Project, "EMILIA-ROMAGNA");
                sender.LoginFull("RSSMRA80A01H501U", "secret");

                string answer = sender.SendDocument("FSE", Metadata, "<?xml version=\"1.0\"?><ClinicalDocument xmlns=\"urn:hl7-org:v3\"/>", "2.2.1.1", "");

                Assert.Contains("ResponseStatusType:Success", answer);
                string deposit = gateway.Requests[gateway.Requests.Count - 1];
                Assert.Contains("2.16.840.1.113883.2.9.2.80.4.4^DOC0001", deposit);
                Assert.Contains("ClinicalDocument", deposit);
            }
        }

        [Fact]
        public void SendDocumentCarriesTheSubmissionSetAuthor()
        {
            var sender = new global::X1V1.X1V1();
            sender.Init(Project, "EMILIA-ROMAGNA");
            sender.LoginFull("RSSMRA80A01H501U", "secret");

            string metadata = Metadata.Replace("</RegistryPackage>", "<Authors xmlns=\"\"><Author id=\"BNCGVN75C41L219Y^Bianchi^Giovanni\"/></Authors></RegistryPackage>");
            sender.SendDocument("FSE", metadata, "<?xml version=\"1.0\"?><ClinicalDocument xmlns=\"urn:hl7-org:v3\"/>", "2.2.1.1", "");

            Assert.Contains("BNCGVN75C41L219Y", fixture.Gateway.Requests[fixture.Gateway.Requests.Count - 1]);
        }

        [Fact]
        public void SendDocumentCarriesTheTokenAndReturnsTheAnswer()
        {
            var gateway = fixture.Gateway;
            {
                var sender = new global::X1V1.X1V1();
                sender.Init(Project, "EMILIA-ROMAGNA");
                sender.LoginFull("RSSMRA80A01H501U", "secret");

                string answer = sender.SendDocument("SAAAC", "<PRPA_IN201305UV02 xmlns=\"urn:hl7-org:v3\"><id>VRDLGU70B02F205X</id></PRPA_IN201305UV02>", "", X1V1Common.SAAAC, "");

                Assert.Contains("PRPA_IN201305UV02Response", answer);
                Assert.Contains("VRDLGU70B02F205X", answer);
                Assert.Contains("Assertion", gateway.Requests[gateway.Requests.Count - 1]);
            }
        }
    }
}
