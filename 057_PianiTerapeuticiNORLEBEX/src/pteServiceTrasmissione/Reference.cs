// Added: the generated client of the NORLEBEX trasmissionePianiTerapeuticiAifa SOAP service (v1.0), which is missing, written
// beside pteServiceVisualizza with only the members PianiTerapeutici_NORLEBEX uses. The stand-in
// stubs/PianiTerapeuticiServer answers it.
namespace PianiTerapeutici_NORLEBEX.pteServiceTrasmissione {

    [System.Web.Services.WebServiceBindingAttribute(Name="trasmissionePianiTerapeuticiAifaBinding_v1.0", Namespace="http://trasmissionepianiterapeuticiaifa.wsdl.pianiterapeutici.sanita.norlebex.it-v1")]
    public class trasmissionePianiTerapeuticiAifa_v10 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        [TraceExtension.TraceExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("TrasmissionePianiTerapeuticiAifaRicevuta", Namespace="http://trasmissionepianiterapeuticiaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
        public TrasmissionePianiTerapeuticiAifaRicevuta trasmissionePianiTerapeuticiAifa([System.Xml.Serialization.XmlElementAttribute(Namespace="http://trasmissionepianiterapeuticiaifarichiesta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")] TrasmissionePianiTerapeuticiAifaRichiesta TrasmissionePianiTerapeuticiAifaRichiesta) {
            object[] results = this.Invoke("trasmissionePianiTerapeuticiAifa", new object[] { TrasmissionePianiTerapeuticiAifaRichiesta });
            return ((TrasmissionePianiTerapeuticiAifaRicevuta)(results[0]));
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://trasmissionepianiterapeuticiaifarichiesta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class TrasmissionePianiTerapeuticiAifaRichiesta {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string codStruttura { get; set; }
        public string codSpecializzazione { get; set; }
        public string argomento { get; set; }
        public string tipoOperazione { get; set; }
        public string numProtocollo { get; set; }
        public string nomeFileAllegato { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] documento { get; set; }
        public string prodottoCme { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://trasmissionepianiterapeuticiaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class TrasmissionePianiTerapeuticiAifaRicevuta {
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://trasmissionepianiterapeuticiaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class comunicazioneType {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://trasmissionepianiterapeuticiaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class erroreType {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }
}
