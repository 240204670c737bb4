// Added: the generated client of the NORLEBEX annullamentoPianoTerapeuticoAifa SOAP service (v1.0), which is missing, written
// beside pteServiceVisualizza with only the members PianiTerapeutici_NORLEBEX uses. The stand-in
// stubs/PianiTerapeuticiServer answers it.
namespace PianiTerapeutici_NORLEBEX.pteServiceAnnullamento {

    [System.Web.Services.WebServiceBindingAttribute(Name="annullamentoPianoTerapeuticoAifaBinding_v1.0", Namespace="http://annullamentopianoterapeuticoaifa.wsdl.pianiterapeutici.sanita.norlebex.it-v1")]
    public class annullamentoPianoTerapeuticoAifa_v10 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        [TraceExtension.TraceExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AnnullamentoPianoTerapeuticoAifaRicevuta", Namespace="http://annullamentopianoterapeuticoaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
        public AnnullamentoPianoTerapeuticoAifaRicevuta annullamentoPianoTerapeuticoAifa([System.Xml.Serialization.XmlElementAttribute(Namespace="http://annullamentopianoterapeuticoaifarichiesta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")] AnnullamentoPianoTerapeuticoAifaRichiesta AnnullamentoPianoTerapeuticoAifaRichiesta) {
            object[] results = this.Invoke("annullamentoPianoTerapeuticoAifa", new object[] { AnnullamentoPianoTerapeuticoAifaRichiesta });
            return ((AnnullamentoPianoTerapeuticoAifaRicevuta)(results[0]));
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://annullamentopianoterapeuticoaifarichiesta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class AnnullamentoPianoTerapeuticoAifaRichiesta {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string codStruttura { get; set; }
        public string codSpecializzazione { get; set; }
        public string numProtocollo { get; set; }
        public string cfAssistito { get; set; }
        public string prodottoCme { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://annullamentopianoterapeuticoaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class AnnullamentoPianoTerapeuticoAifaRicevuta {
        public string protocolloTransazione { get; set; }
        public string timestamp { get; set; }
        public string codEsito { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoComunicazioni")]
        public comunicazioneType[] elencoComunicazioni { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoErrori")]
        public erroreType[] elencoErrori { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://annullamentopianoterapeuticoaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class comunicazioneType {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://annullamentopianoterapeuticoaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class erroreType {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }
}
