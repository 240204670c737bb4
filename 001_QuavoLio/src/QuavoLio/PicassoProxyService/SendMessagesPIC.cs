using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace QuavoLio.PicassoProxyService
{
    // The Picasso message service reference that PicassoSmsProvider calls (its generated proxy is
    // not in the repo): the contract, its data types and the client, with the called members only.
    // The endpoint comes from the host's configuration, as for a service reference.

    [DataContract]
    public class Practitioner
    {
        [DataMember]
        public string id { get; set; }
    }

    [DataContract]
    public class Patient
    {
        [DataMember]
        public string id { get; set; }
    }

    [DataContract]
    public class Prescription
    {
        [DataMember]
        public string date { get; set; }

        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public string NRE { get; set; }

        [DataMember]
        public string description { get; set; }

        [DataMember]
        public string contentB64 { get; set; }
    }

    [ServiceContract(ConfigurationName = "PicassoProxyService.SendMessagesPICPortType")]
    public interface SendMessagesPICPortType
    {
        [OperationContract]
        void sendMessagesPIC(Practitioner sender, Patient receiver, Prescription message, DateTime sendDate, out string msgid, out string error);
    }

    public class SendMessagesPICPortTypeClient : ClientBase<SendMessagesPICPortType>, SendMessagesPICPortType
    {
        public SendMessagesPICPortTypeClient()
        {
        }

        public void sendMessagesPIC(Practitioner sender, Patient receiver, Prescription message, DateTime sendDate, out string msgid, out string error)
        {
            Channel.sendMessagesPIC(sender, receiver, message, sendDate, out msgid, out error);
        }
    }
}
