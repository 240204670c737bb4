namespace LACN.BRINORIASendToMelsarixServiceReference {
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    // Missing from the part: the rest of the generated proxy of the regional SogeiToMMG service (Aosta Valley),
    // with only the members LACN calls.

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://regional-service.example")]
    public class ElencoRicettariDTO : BustaTS {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://regional-service.example")]
    public class ParametriInvio {
        public string nomeFileAllegato { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://regional-service.example")]
    public class RicevutaSAC {
        public string protocolloSAC { get; set; }
        public string codiceEsito { get; set; }
        public string descrizioneEsito { get; set; }
    }

    [ServiceContractAttribute(Namespace="http://regional-service.example", ConfigurationName="BRINORIASendToMelsarixServiceReference.SogeiToMMGSoap")]
    public interface SogeiToMMGSoap {

        [OperationContractAttribute(Action="http://regional-service.example/InvioPrescrittoMMG", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        RicevutaSAC InvioPrescrittoMMG(ParametriInvio parametri, byte[] file);
    }

    public class SogeiToMMGSoapClient : ClientBase<SogeiToMMGSoap>, SogeiToMMGSoap {

        public SogeiToMMGSoapClient() {
        }

        public SogeiToMMGSoapClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        public RicevutaSAC InvioPrescrittoMMG(ParametriInvio parametri, byte[] file) {
            return base.Channel.InvioPrescrittoMMG(parametri, file);
        }
    }
}
