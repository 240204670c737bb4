// SOAP client of the SOLE web service (the generated proxy of the "sole2" web reference, of which
// only the completed-event delegate is in the repo): written from SoleWS's calls, one operation
// sendMessage(servizio, mittente, messaggio, ...) answering the XML text SoleWS parses.
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Eu.Teltaza.MilleCommons.SOLE.sole2
{
    [WebServiceBinding(Name = "soleServiceSoapBinding", Namespace = "http://sole.fse.saluter.it/")]
    public class soleService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("", RequestNamespace = "http://sole.fse.saluter.it/", ResponseNamespace = "http://sole.fse.saluter.it/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement("return")]
        public string sendMessage(string service, string sender, string message, string attachment, string attachmentName)
        {
            return (string)Invoke("sendMessage", new object[] { service, sender, message, attachment, attachmentName })[0];
        }
    }

    public class sendMessageCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal sendMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get { RaiseExceptionIfNecessary(); return (string)results[0]; }
        }
    }
}
