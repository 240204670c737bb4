namespace LACN.InvioMelsarixServiceReference {
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    // Missing from the part: the generated WCF proxy of the national SAC "invioTelematicoSanita" service
    // (inviaFileSanita: the zipped prescriptions go as a SOAP attachment set on the outgoing message properties).
    // Only the members LACN calls.

    [ServiceContractAttribute(Namespace="http://invioTelematicoSanita.mirsac.sanita.finanze.it", ConfigurationName="InvioMelsarixServiceReference.invioTelematicoSanita")]
    public interface invioTelematicoSanita {

        [OperationContractAttribute(Action="", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        inviaFileSanitaResponse inviaFileSanita(inviaFileSanitaRequest request);
    }

    [MessageContractAttribute(WrapperName="inviaFileSanita", WrapperNamespace="http://invioTelematicoSanita.mirsac.sanita.finanze.it", IsWrapped=true)]
    public class inviaFileSanitaRequest {

        [MessageBodyMemberAttribute(Namespace="", Order=0)]
        public ParametriInvio parametri;

        [MessageBodyMemberAttribute(Namespace="", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] allegato;
    }

    [MessageContractAttribute(WrapperName="inviaFileSanitaResponse", WrapperNamespace="http://invioTelematicoSanita.mirsac.sanita.finanze.it", IsWrapped=true)]
    public class inviaFileSanitaResponse {

        [MessageBodyMemberAttribute(Namespace="", Order=0)]
        public RicevutaSAC @return;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://invioTelematicoSanita.mirsac.sanita.finanze.it")]
    public class ParametriInvio {
        public string nomeFileAllegato { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://invioTelematicoSanita.mirsac.sanita.finanze.it")]
    public class RicevutaSAC {
        public string protocolloSAC { get; set; }
        public string codiceEsito { get; set; }
        public string descrizioneEsito { get; set; }
    }

    public class invioTelematicoSanitaClient : ClientBase<invioTelematicoSanita>, invioTelematicoSanita {

        public invioTelematicoSanitaClient() {
        }

        public invioTelematicoSanitaClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        inviaFileSanitaResponse invioTelematicoSanita.inviaFileSanita(inviaFileSanitaRequest request) {
            return base.Channel.inviaFileSanita(request);
        }

        public RicevutaSAC inviaFileSanita(ParametriInvio parametri, byte[] allegato) {
            inviaFileSanitaRequest inValue = new inviaFileSanitaRequest();
            inValue.parametri = parametri;
            inValue.allegato = allegato;
            return ((invioTelematicoSanita)(this)).inviaFileSanita(inValue).@return;
        }
    }
}
