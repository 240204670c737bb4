// Added: the generated client of the NORLEBEX elencoProtocolliPianiTerapeutici SOAP service (v1.0), which is missing, written
// beside pteServiceVisualizza with only the members PianiTerapeutici_NORLEBEX uses. The stand-in
// stubs/PianiTerapeuticiServer answers it.
namespace PianiTerapeutici_NORLEBEX.pteServiceElenco {

    [System.Web.Services.WebServiceBindingAttribute(Name="elencoProtocolliPianiTerapeuticiBinding_v1.0", Namespace="http://elencoprotocollipianiterapeutici.wsdl.pianiterapeutici.sanita.norlebex.it-v1")]
    public class elencoProtocolliPianiTerapeutici_v10 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        [TraceExtension.TraceExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ElencoProtocolliPianiTerapeuticiRicevuta", Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
        public ElencoProtocolliPianiTerapeuticiRicevuta elencoProtocolliPianiTerapeutici([System.Xml.Serialization.XmlElementAttribute(Namespace="http://elencoprotocollipianiterapeuticirichiesta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")] ElencoProtocolliPianiTerapeuticiRichiesta ElencoProtocolliPianiTerapeuticiRichiesta) {
            object[] results = this.Invoke("elencoProtocolliPianiTerapeutici", new object[] { ElencoProtocolliPianiTerapeuticiRichiesta });
            return ((ElencoProtocolliPianiTerapeuticiRicevuta)(results[0]));
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://elencoprotocollipianiterapeuticirichiesta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class ElencoProtocolliPianiTerapeuticiRichiesta {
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
        public string prodottoCme { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class ElencoProtocolliPianiTerapeuticiRicevuta {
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class comunicazioneType {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class erroreType {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoprotocollipianiterapeuticiricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class listaProtocolliPTType {
        public string numProtocollo { get; set; }
        public string dataInizioValidita { get; set; }
        public string dataFineValidita { get; set; }
        public string argomento { get; set; }
        public string stato { get; set; }
    }
}
