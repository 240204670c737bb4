/*
 * Copies each WCF client message to text as a request is sent and as its reply arrives, storing
 * both in static fields that each later exchange overwrites.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace MessageLogging
{
    class SoapLogInspector : IClientMessageInspector
    {
        public void AfterReceiveReply(ref Message c, object d)
        {
            Calsavio.FSE.MessageInspector.xmlResponse = c.ToString();
        }
        public object BeforeSendRequest(ref Message c, System.ServiceModel.IClientChannel d)
        {
            Calsavio.FSE.MessageInspector.xmlRequest = c.ToString();
            // No correlation state is needed, so AfterReceiveReply receives null as its second
            // argument.
            return null;
        }
    }
}
