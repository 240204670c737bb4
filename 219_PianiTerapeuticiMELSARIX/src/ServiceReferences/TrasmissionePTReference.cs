// Added: the generated service reference of the TrasmissionePianiTerapeuticiAifa SOAP service, which is missing; it
// holds only the members PTServiceManager and the regional plug-ins use. The stand-in
// stubs/PianiTerapeuticiServer answers it.
namespace PianiTerapeutici_MELSARIX.TrasmissionePTReference
{
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="trasmissionePianiTerapeuticiAifaBinding", Namespace="http://trasmissionepianiterapeuticiaifa.wsdl.sanita.finanze.it")]
    public class trasmissionePianiTerapeuticiAifa : PTSoapClient
    {
        [TraceExtension.TraceExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://trasmissionepianiterapeuticiaifa.wsdl.sanita.finanze.it/TrasmissionePianiTerapeuticiAifa", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("TrasmissionePianiTerapeuticiAifaRicevuta", Namespace="http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it")]
        public TrasmissionePianiTerapeuticiAifaRicevuta CalltrasmissionePianiTerapeuticiAifa([XmlElementAttribute(Namespace="http://trasmissionepianiterapeuticiaifarichiesta.xsd.sanita.finanze.it")] TrasmissionePianiTerapeuticiAifaRichiesta TrasmissionePianiTerapeuticiAifaRichiesta)
        {
            object[] results = this.Invoke("CalltrasmissionePianiTerapeuticiAifa", new object[] { TrasmissionePianiTerapeuticiAifaRichiesta });
            return (TrasmissionePianiTerapeuticiAifaRicevuta)results[0];
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://trasmissionepianiterapeuticiaifarichiesta.xsd.sanita.finanze.it")]
    public class TrasmissionePianiTerapeuticiAifaRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string codStruttura { get; set; }
        public string codSpecializzazione { get; set; }
        public string cfAssistito { get; set; }
        public string argomento { get; set; }
        public string tipoOperazione { get; set; }
        public string numProtocollo { get; set; }
        public string nomeFileAllegato { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] documento { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it")]
    public class TrasmissionePianiTerapeuticiAifaRicevuta
    {
        public string protocolloTransazione { get; set; }
        public string timestamp { get; set; }
        public string codEsito { get; set; }
        public string dataInserimento { get; set; }
        public string numProtocollo { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] pdf { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoComunicazioni")]
        public comunicazioneType[] elencoComunicazioni { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoErrori")]
        public erroreType[] elencoErrori { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it")]
    public class comunicazioneType
    {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it")]
    public class erroreType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }
}
