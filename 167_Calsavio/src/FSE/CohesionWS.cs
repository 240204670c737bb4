using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Calsavio.FSE
{
    /// <summary>What Security.GetFedCohesionToken asks the Cohesion service for: the SAML assertion (TOKEN) or, for the
    /// others, the Cohesion profile.</summary>
    public enum CohesionType
    {
        TOKEN,
        SAML,
        Profile
    }
}

namespace Calsavio.FSE.it.calsavio.regione.cohesion2sviluppo
{
    /// <summary>
    /// Missing from the part: the web-reference proxy of the regional Cohesion authentication service (ASMX, namespace
    /// http://tempuri.org/). Only the two operations Security calls; the address is set by the caller (Url).
    /// </summary>
    [WebServiceBinding(Name = "WSSoap", Namespace = "http://tempuri.org/")]
    [DesignerCategory("code")]
    public class WS : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/getSAMLAssertion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [TraceExtension.TraceExtension]
        public string getSAMLAssertion(string username, string password, string pin, string parameters)
        {
            return (string)Invoke("getSAMLAssertion", new object[] { username, password, pin, parameters })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/getCohesionProfile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [TraceExtension.TraceExtension]
        public string getCohesionProfile(string username, string password, string pin, string parameters)
        {
            return (string)Invoke("getCohesionProfile", new object[] { username, password, pin, parameters })[0];
        }
    }
}
