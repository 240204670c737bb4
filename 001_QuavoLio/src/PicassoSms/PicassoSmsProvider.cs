/*
 * Sends a message through a generated SOAP client, SendMessagesPICPortTypeClient. Init copies five
 * entries from the settings dictionary into fields. SendSMS wraps those fields and the text into a
 * Practitioner, a Patient and a Prescription, then calls sendMessagesPIC with the current time and
 * returns the message id it gets back. Init must run before SendSMS, since the fields start out
 * null. The phone argument is not used, and SetProxy does nothing.
 */
using QuavoLio.PicassoProxyService;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Windows.Forms;
namespace PicassoSms
{
    class PicassoSmsProvider : QuavoLio.ISms
    {
        private string receiverId;
        private string senderId;
        private string prescriptionDate;
        private string description;
        private string content;
        public void Init(System.Collections.Generic.Dictionary<string, string> settings)
        {
            // The dictionary indexer throws KeyNotFoundException if any of the five keys is
            // absent, so settings must hold all of them.
            receiverId = settings[StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(~903251694 ^ -903251881)];
            senderId = settings[StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(~802616105 ^ -802615878)];
            prescriptionDate = settings[StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(~-555588143 ^ 555588530)];
            description = settings[StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(unchecked(-(-963783335)) ^ 963783527)];
            content = settings[StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-1669981698 ^ 817769632 ^ -1396165460)];
        }
        public string SendSMS(string phone, string text)
        {
            string msgid = string.Empty, error = string.Empty;
            SendMessagesPICPortTypeClient client = new SendMessagesPICPortTypeClient();
            Practitioner sender = new Practitioner();
            sender.id = senderId;
            Patient receiver = new Patient();
            receiver.id = receiverId;
            Prescription message = new Prescription();
            message.date = prescriptionDate;
            message.Reference = text;
            message.description = description;
            message.contentB64 = content;
            // The call returns its message id and error; the message id is passed back to
            // the caller.
            client.sendMessagesPIC(sender, receiver, message, DateTime.Now, out msgid, out error);
            return msgid;
        }
        public void SetProxy(System.Net.WebProxy proxy)
        {
        }
    }
}
