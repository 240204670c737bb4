// Added: the generated service reference of the VisualizzazionePianoTerapeuticoAifa SOAP service, which is missing; it
// holds only the members PTServiceManager and the regional plug-ins use. The stand-in
// stubs/PianiTerapeuticiServer answers it.
namespace PianiTerapeutici_MELSARIX.VisualizzaPTReference
{
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="visualizzazionePianoTerapeuticoAifaBinding", Namespace="http://visualizzazionepianoterapeuticoaifa.wsdl.sanita.finanze.it")]
    public class visualizzazionePianoTerapeuticoAifa : PTSoapClient
    {
        [TraceExtension.TraceExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://visualizzazionepianoterapeuticoaifa.wsdl.sanita.finanze.it/VisualizzazionePianoTerapeuticoAifa", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("VisualizzazionePianoTerapeuticoAifaRicevuta", Namespace="http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it")]
        public VisualizzazionePianoTerapeuticoAifaRicevuta CallvisualizzazionePianoTerapeuticoAifa([XmlElementAttribute(Namespace="http://visualizzazionepianoterapeuticoaifarichiesta.xsd.sanita.finanze.it")] VisualizzazionePianoTerapeuticoAifaRichiesta VisualizzazionePianoTerapeuticoAifaRichiesta)
        {
            object[] results = this.Invoke("CallvisualizzazionePianoTerapeuticoAifa", new object[] { VisualizzazionePianoTerapeuticoAifaRichiesta });
            return (VisualizzazionePianoTerapeuticoAifaRicevuta)results[0];
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://visualizzazionepianoterapeuticoaifarichiesta.xsd.sanita.finanze.it")]
    public class VisualizzazionePianoTerapeuticoAifaRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string codStruttura { get; set; }
        public string codSpecializzazione { get; set; }
        public string numProtocollo { get; set; }
        public string cfAssistito { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it")]
    public class VisualizzazionePianoTerapeuticoAifaRicevuta
    {
        public string protocolloTransazione { get; set; }
        public string timestamp { get; set; }
        public string codEsito { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] documento { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoComunicazioni")]
        public comunicazioneType[] elencoComunicazioni { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoErrori")]
        public erroreType[] elencoErrori { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it")]
    public class comunicazioneType
    {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it")]
    public class erroreType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }
}
