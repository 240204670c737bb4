// Missing from the part: the service proxies of the Lazio CUP booking services (AppuntamentoPort and
// AnnullaPrenotazionePort in LazioCom.dll.config), written from the members PluginCupLazio uses.
using System;
using System.ServiceModel;

namespace CupLazio.AppuntamentoService
{
    [ServiceContract(Namespace = "http://appuntamento.ws.medbase.regione.lazio.it/", ConfigurationName = "AppuntamentoService.AppuntamentoSEI")]
    public interface AppuntamentoSEI
    {
        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        riservaResponse riserva(riservaRequest request);

        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        prenotaResponse prenota(prenotaRequest request);
    }

    public interface AppuntamentoSEIChannel : AppuntamentoSEI, IClientChannel { }

    public class codedMessage
    {
        [System.Xml.Serialization.XmlAttribute] public string codice { get; set; }
        [System.Xml.Serialization.XmlText] public string Value { get; set; }
    }

    public class appuntamento
    {
        public string idAppuntamento { get; set; }
        public string idPrestazione { get; set; }
        public DateTime data { get; set; }
        public string sede { get; set; }
        public string indirizzo { get; set; }
    }

    public class parametriRiservaAppuntamento
    {
        public string codiceFiscale { get; set; }
        public string nre { get; set; }
        public string telefono { get; set; }
    }

    public class parametriPrenotazioneAppuntamento
    {
        public string codiceFiscale { get; set; }
        public string nre { get; set; }
        public string telefono { get; set; }
        public string oscuramentoFSE { get; set; }
        public string codiceRichiesta { get; set; }
        public appuntamento[] appuntamenti { get; set; }
    }

    public class esitoRiservaAppuntamento
    {
        public int codiceEsito { get; set; }
        public string descrizioneEsito { get; set; }
        public string codiceRichiesta { get; set; }
        public parametriRiservaAppuntamento parametri { get; set; }
        public appuntamento[] appuntamentiRiservati { get; set; }
        public appuntamento[] appuntamentiDisponibili { get; set; }
        public codedMessage[] messaggi { get; set; }
    }

    public class esitoPrenotazioneAppuntamento
    {
        public int codiceEsito { get; set; }
        public string descrizioneEsito { get; set; }
        public byte[] documentoPDF { get; set; }
    }

    [MessageContract(WrapperName = "riserva", WrapperNamespace = "http://appuntamento.ws.medbase.regione.lazio.it/", IsWrapped = true)]
    public class riservaRequest
    {
        [MessageBodyMember(Order = 0)] public parametriRiservaAppuntamento parametri;
        public riservaRequest() { }
        public riservaRequest(parametriRiservaAppuntamento parametri) { this.parametri = parametri; }
    }

    [MessageContract(WrapperName = "riservaResponse", WrapperNamespace = "http://appuntamento.ws.medbase.regione.lazio.it/", IsWrapped = true)]
    public class riservaResponse
    {
        [MessageBodyMember(Order = 0)] public esitoRiservaAppuntamento riservaAppuntamentoResponse;
    }

    [MessageContract(WrapperName = "prenota", WrapperNamespace = "http://appuntamento.ws.medbase.regione.lazio.it/", IsWrapped = true)]
    public class prenotaRequest
    {
        [MessageBodyMember(Order = 0)] public parametriPrenotazioneAppuntamento parametri;
        public prenotaRequest() { }
        public prenotaRequest(parametriPrenotazioneAppuntamento parametri) { this.parametri = parametri; }
    }

    [MessageContract(WrapperName = "prenotaResponse", WrapperNamespace = "http://appuntamento.ws.medbase.regione.lazio.it/", IsWrapped = true)]
    public class prenotaResponse
    {
        [MessageBodyMember(Order = 0)] public esitoPrenotazioneAppuntamento prenotaAppuntamentoResponse;
    }
}

namespace CupLazio.AnnullaPrenotazione
{
    [ServiceContract(Namespace = "http://annullaprenotazione.ws.medbase.regione.lazio.it/", ConfigurationName = "AnnullaPrenotazione.AnnullaPrenotazione")]
    public interface AnnullaPrenotazione
    {
        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        annullaPrenotazioneResponse annullaPrenotazione(annullaPrenotazione1 request);
    }

    public interface AnnullaPrenotazioneChannel : AnnullaPrenotazione, IClientChannel { }

    public class annullamentoPrenotazioneRichiesta
    {
        public string cfAssistito { get; set; }
        public string cfMedico { get; set; }
        public string nre { get; set; }
    }

    public class ricevutaAnnullamentoPrenotazione
    {
        public int codiceEsito { get; set; }
        public string descrizioneEsito { get; set; }
        public string nre { get; set; }
    }

    [MessageContract(WrapperName = "annullaPrenotazione", WrapperNamespace = "http://annullaprenotazione.ws.medbase.regione.lazio.it/", IsWrapped = true)]
    public class annullaPrenotazione1
    {
        [MessageBodyMember(Order = 0)] public annullamentoPrenotazioneRichiesta annullamentoPrenotazioneRichiesta;
        public annullaPrenotazione1() { }
        public annullaPrenotazione1(annullamentoPrenotazioneRichiesta contents) { annullamentoPrenotazioneRichiesta = contents; }
    }

    [MessageContract(WrapperName = "annullaPrenotazioneResponse", WrapperNamespace = "http://annullaprenotazione.ws.medbase.regione.lazio.it/", IsWrapped = true)]
    public class annullaPrenotazioneResponse
    {
        [MessageBodyMember(Order = 0)] public ricevutaAnnullamentoPrenotazione ricevutaAnnullamentoPrenotazione;
    }
}
