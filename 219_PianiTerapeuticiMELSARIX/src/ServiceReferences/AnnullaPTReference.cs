// Added: the generated service reference of the AnnullamentoPianoTerapeuticoAifa SOAP service, which is missing; it
// holds only the members PTServiceManager and the regional plug-ins use. The stand-in
// stubs/PianiTerapeuticiServer answers it.
namespace PianiTerapeutici_MELSARIX.AnnullaPTReference
{
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="annullamentoPianoTerapeuticoAifaBinding", Namespace="http://annullamentopianoterapeuticoaifa.wsdl.sanita.finanze.it")]
    public class annullamentoPianoTerapeuticoAifa : PTSoapClient
    {
        [TraceExtension.TraceExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://annullamentopianoterapeuticoaifa.wsdl.sanita.finanze.it/AnnullamentoPianoTerapeuticoAifa", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("AnnullamentoPianoTerapeuticoAifaRicevuta", Namespace="http://annullamentopianoterapeuticoaifaricevuta.xsd.sanita.finanze.it")]
        public AnnullamentoPianoTerapeuticoAifaRicevuta CallannullamentoPianoTerapeuticoAifa([XmlElementAttribute(Namespace="http://annullamentopianoterapeuticoaifarichiesta.xsd.sanita.finanze.it")] AnnullamentoPianoTerapeuticoAifaRichiesta AnnullamentoPianoTerapeuticoAifaRichiesta)
        {
            object[] results = this.Invoke("CallannullamentoPianoTerapeuticoAifa", new object[] { AnnullamentoPianoTerapeuticoAifaRichiesta });
            return (AnnullamentoPianoTerapeuticoAifaRicevuta)results[0];
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://annullamentopianoterapeuticoaifarichiesta.xsd.sanita.finanze.it")]
    public class AnnullamentoPianoTerapeuticoAifaRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string codStruttura { get; set; }
        public string codSpecializzazione { get; set; }
        public string numProtocollo { get; set; }
        public string cfAssistito { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("OpzioniRequest")]
        public opzioniType[] OpzioniRequest { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://annullamentopianoterapeuticoaifaricevuta.xsd.sanita.finanze.it")]
    public class AnnullamentoPianoTerapeuticoAifaRicevuta
    {
        public string protocolloTransazione { get; set; }
        public string timestamp { get; set; }
        public string codEsito { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoComunicazioni")]
        public comunicazioneType[] elencoComunicazioni { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoErrori")]
        public erroreType[] elencoErrori { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://annullamentopianoterapeuticoaifaricevuta.xsd.sanita.finanze.it")]
    public class comunicazioneType
    {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://annullamentopianoterapeuticoaifaricevuta.xsd.sanita.finanze.it")]
    public class erroreType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://annullamentopianoterapeuticoaifarichiesta.xsd.sanita.finanze.it")]
    public class opzioniType
    {
        public string chiave { get; set; }
        public string valore { get; set; }
    }
}
