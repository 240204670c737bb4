/*
 * Client inspector that passes requests through unchanged and, when a reply is a fault, replaces
 * it with a new fault built from the original faultcode and faultstring.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace Calsavio.FSE
{
    public class FaultMessageInspector : IClientMessageInspector
    {
        /// <summary>
        /// Returning null means AfterReceiveReply gets no correlation state.
        /// </summary>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)

        {
            return null;
        }



        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            if (reply.IsFault)
            {
                // Reading the body consumes the reply, so it must be replaced afterwards.
                using (XmlDictionaryReader readerAtBodyContents = reply.GetReaderAtBodyContents())
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(readerAtBodyContents);

                    XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);

                    var nodeFault = doc.DocumentElement;

                    // Unprefixed names match only children with no namespace, as in SOAP 1.1
                    // faults.
                    string codiceErrore = nodeFault.SelectSingleNode("faultcode").InnerText;
                    string errore = nodeFault.SelectSingleNode("faultstring").InnerText;

                    FaultCode code = new FaultCode(codiceErrore);
                    // The new fault keeps the reply's message version and has an empty action.
                    var msg = Message.CreateMessage(reply.Version, code, errore, string.Empty);
                    reply = msg;
                }

            }


        }



    }

}
