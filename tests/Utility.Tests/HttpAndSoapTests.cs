using System;
using System.Net;
using Utility.SoapClient;
using Xunit;

namespace Utility.Tests
{
    public class HttpAndSoapTests
    {
        [Fact]
        public void WebApiCallFastPostsTheTextAndReturnsTheReply()
        {
            using (var server = new LocalServer(body => "echo:" + body.Trim()))
                Assert.Equal("echo:ciao", BReq.WebApiCallFast(server.Url, "ciao", 5000));
        }

        [Fact]
        public void HttpPostImprovedSendsTheCookieToTheHostOfTheUrl()
        {
            using (var server = new LocalServer(body => "{\"RetValue\":\"ok\"}"))
            {
                string reply = new BReq().HttpPostImproved(server.Url, "{}", "application/json", "", new Cookie("__tiny_sessid", "abc"), 5000);
                Assert.Equal("{\"RetValue\":\"ok\"}", reply);
                Assert.Contains("__tiny_sessid=abc", server.Header("Cookie"));
            }
        }

        [Fact]
        public void HttpPostSendsTheSessionCookieToTheHostOfTheUrl()
        {
            using (var server = new LocalServer(body => "{}"))
            {
                Assert.Equal("{}", new BReq().HttpPost(server.Url, "{}", "application/json", "", new Cookie("__tiny_sessid", "abc"), 5000));
                Assert.Contains("__tiny_sessid=abc", server.Header("Cookie"));
            }
        }

        [Fact]
        public void SendSoapMessageWrapsTheBodyAddsTheAssertionAndReturnsTheAnswer()
        {
            const string answer = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><r>1</r></s:Body></s:Envelope>";
            using (var server = new LocalServer(body => answer))
            {
                var token = new SoapSecurityToken { Assertion = "<saml:Assertion xmlns:saml=\"urn:oasis:names:tc:SAML:2.0:assertion\" ID=\"a1\"/>" };
                string reply = new SoapBaseClient().SendSoapMessage("<q xmlns=\"urn:t\"/>", "urn:act", server.Url, SoapVersion.Soap11, 5000, token);
                Assert.Equal(answer, reply);
                Assert.Equal("\"urn:act\"", server.Header("SOAPAction"));
                Assert.Contains("<wsse:Security", server.Body);
                Assert.Contains("ID=\"a1\"", server.Body);
                Assert.Contains("<soap:Body><q xmlns=\"urn:t\"", server.Body);
                Assert.Equal("<r>1</r>", Tools.GetSoapBody(reply));
            }
        }

        [Fact]
        public void ASoapFaultBecomesASoapClientExceptionWithTheServiceCode()
        {
            const string fault = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>s:Server</faultcode>" +
                                 "<faultstring>Credenziali errate</faultstring><detail><codice>ERR_00052</codice></detail></s:Fault></s:Body></s:Envelope>";
            using (var server = new LocalServer(body => fault, 500))
            {
                var ex = Assert.Throws<SoapClientException>(() => new SoapBaseClient().SendSoapMessage("<q/>", SoapAction.NONE, server.Url, SoapVersion.V1_1, 5000));
                Assert.Equal("ERR_00052", ex.Code);
                Assert.Equal("Credenziali errate", ex.Message);
            }
        }

        [Fact]
        public void AnMtomAnswerGetsItsAttachmentEmbeddedAsBase64()
        {
            const string answer = "--b1\r\nContent-Type: application/xop+xml\r\nContent-ID: <root>\r\n\r\n" +
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><pdf><xop:Include xmlns:xop=\"http://www.w3.org/2004/08/xop/include\" href=\"cid:a1\"/></pdf></s:Body></s:Envelope>\r\n" +
                "--b1\r\nContent-Type: application/pdf\r\nContent-ID: <a1>\r\n\r\n%PDF\r\n--b1--\r\n";
            using (var server = new LocalServer(body => answer, 200, "multipart/related; type=\"application/xop+xml\"; boundary=\"b1\""))
            {
                string reply = new SoapBaseClient().SendSoapMessageAndEmbedReferencedResponseAttachment("<q/>", "urn:a", server.Url, SoapVersion.Soap12, 5000, true, null, "t", null, null);
                Assert.Contains("<pdf>JVBERg==</pdf>", reply);
            }
        }

        [Fact]
        public void GetSamlAssertionReturnsTheAssertionValidUntilItsConditions()
        {
            const string answer = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><saml:Assertion xmlns:saml=\"urn:oasis:names:tc:SAML:2.0:assertion\">" +
                "<saml:Conditions NotOnOrAfter=\"2030-01-01T10:00:00Z\"/></saml:Assertion></s:Body></s:Envelope>";
            using (var server = new LocalServer(body => answer))
            {
                var client = new SamlClient(new WebServiceConfig { SecurityUrl = server.Url });
                var token = client.GetSamlAssertion("mario", "pw", new AuthenticationData { Nonce = "1", RequestContext = "PRESCRIZIONE" }, null, null, "", "SAML");
                Assert.StartsWith("<saml:Assertion", token.Assertion);
                Assert.Equal(new DateTime(2030, 1, 1, 10, 0, 0, DateTimeKind.Utc), token.Expires.ToUniversalTime());
                Assert.True(token.isValid("PRESCRIZIONE", new DateTime(2029, 12, 31)));
                Assert.False(token.isValid("ALTRO", new DateTime(2029, 12, 31)));
                Assert.Contains("<wsse:Username>mario</wsse:Username>", server.Body);
                Assert.Contains("<RequestContext>PRESCRIZIONE</RequestContext>", server.Body);
            }
        }
    }
}
