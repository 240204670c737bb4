/*
 * Contract for a helper that builds a SOAP envelope as an XmlDocument and parses a response string
 * into an Outcome subtype T.
 */
using CommonUtils.Utils.FSEINI;
using RemoteServicesCommons.Exceptions;
using RemoteServicesCommons.Models.Core;
using RemoteServicesCommons.Services;
using System.Net.Http;
using System.Net.Http.Headers;

using System.Xml;
using System.Xml.XPath;

namespace CommonUtils.Utils.SOAP
{
    public interface ISOAPHelper<T> where T: Outcome, new()
    {
        XmlDocument BuildSOAPEnvelope();
        T ParseSoapResponse(string soapResponse);
    }
}
