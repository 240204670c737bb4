// Added: the generated service reference of the ElencoProtocolliPianiTerapeutici SOAP service, which is missing; it
// holds only the members PTServiceManager and the regional plug-ins use. The stand-in
// stubs/PianiTerapeuticiServer answers it.
namespace PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference
{
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="elencoProtocolliPianiTerapeuticiBinding", Namespace="http://elencoprotocollipianiterapeutici.wsdl.sanita.finanze.it")]
    public class elencoProtocolliPianiTerapeutici : PTSoapClient
    {
        [TraceExtension.TraceExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://elencoprotocollipianiterapeutici.wsdl.sanita.finanze.it/ElencoProtocolliPianiTerapeutici", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("ElencoProtocolliPianiTerapeuticiRicevuta", Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.sanita.finanze.it")]
        public ElencoProtocolliPianiTerapeuticiRicevuta CallelencoProtocolliPianiTerapeutici([XmlElementAttribute(Namespace="http://elencoprotocollipianiterapeuticirichiesta.xsd.sanita.finanze.it")] ElencoProtocolliPianiTerapeuticiRichiesta ElencoProtocolliPianiTerapeuticiRichiesta)
        {
            object[] results = this.Invoke("CallelencoProtocolliPianiTerapeutici", new object[] { ElencoProtocolliPianiTerapeuticiRichiesta });
            return (ElencoProtocolliPianiTerapeuticiRicevuta)results[0];
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://elencoprotocollipianiterapeuticirichiesta.xsd.sanita.finanze.it")]
    public class ElencoProtocolliPianiTerapeuticiRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string codStruttura { get; set; }
        public string codSpecializzazione { get; set; }
        public string cfAssistito { get; set; }
        public string argomento { get; set; }
        public string listaPiani { get; set; }
        public string dataInizioPeriodo { get; set; }
        public string dataFinePeriodo { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.sanita.finanze.it")]
    public class ElencoProtocolliPianiTerapeuticiRicevuta
    {
        public string protocolloTransazione { get; set; }
        public string timestamp { get; set; }
        public string codEsito { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("listaProtocolliPT")]
        public listaProtocolliPTType[] listaProtocolliPT { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoComunicazioni")]
        public comunicazioneType[] elencoComunicazioni { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoErrori")]
        public erroreType[] elencoErrori { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.sanita.finanze.it")]
    public class comunicazioneType
    {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.sanita.finanze.it")]
    public class erroreType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.sanita.finanze.it")]
    public class listaProtocolliPTType
    {
        public string numProtocollo { get; set; }
        public string dataInizioValidita { get; set; }
        public string dataFineValidita { get; set; }
        public string argomento { get; set; }
        public string stato { get; set; }
    }
}
