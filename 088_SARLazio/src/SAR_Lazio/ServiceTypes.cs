// Missing from the part: the request/response and DTO types of the service proxies whose contracts
// stand in SendToSarManager.cs (the generated Reference.cs bodies are not in the code), written from
// the members SAR_Lazio_Services and SendToSarManager use. Contract namespaces are those the
// interfaces name; the summary-status contract follows the analytic one.
using System.ServiceModel;

namespace SAR_Lazio.RicercaAssistitoService
{
    [System.Xml.Serialization.XmlType(TypeName = "BustaTSRicerca", Namespace = "http://simossTeam.sanita.finanze.it")]
    public class BustaTS : InserimentoAssistitoService.BustaTS { }
}

namespace SAR_Lazio.sarAnaliticoStatoInvii
{
    [System.Xml.Serialization.XmlType(TypeName = "MessageObjAnalitico")]
    public class MessageObj : InserimentoAssistitoService.MessageObj { }

    [MessageContract(WrapperName = "visualizzaElencoStatoRicette", WrapperNamespace = "http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it", IsWrapped = true)]
    public class visualizzaElencoStatoRicetteRequest
    {
        [MessageBodyMember(Order = 0)] public ElencoAnaliticoEsitoRicetteDTO objTS;
        public visualizzaElencoStatoRicetteRequest() { }
        public visualizzaElencoStatoRicetteRequest(ElencoAnaliticoEsitoRicetteDTO objTS) { this.objTS = objTS; }
    }

    [MessageContract(WrapperName = "visualizzaElencoStatoRicetteResponse", WrapperNamespace = "http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it", IsWrapped = true)]
    public class visualizzaElencoStatoRicetteResponse
    {
        [MessageBodyMember(Order = 0)] public ElencoAnaliticoEsitoRicetteDTO visualizzaElencoStatoRicetteReturn;
    }
}

namespace SAR_Lazio.sarServiceStatoInvii
{
    [ServiceContract(Namespace = "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it", ConfigurationName = "sarServiceStatoInvii.ElencoSinteticoStatoInvii")]
    public interface ElencoSinteticoStatoInvii
    {
        [OperationContract(Action = "visualizzaElencoStatoInvii", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        visualizzaElencoStatoInviiResponse visualizzaElencoStatoInvii(visualizzaElencoStatoInviiRequest request);
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://DTO.simossSsa.sanita.finanze.it")]
    public class ElencoSinteticoStatoInviiDTO
    {
        public string dataIniRange { get; set; }
        public string dataFineRange { get; set; }
        public string pinCodeIn { get; set; }
        public ElencoStatoInviiRecord[] arrayRecordStatoInvii { get; set; }
        public sarAnaliticoStatoInvii.MessageObj[] listaMessaggi { get; set; }
    }

    public class ElencoStatoInviiRecord
    {
        public string dataInvio { get; set; }
        public string protocolloSac { get; set; }
        public string statoInvio { get; set; }
    }

    [MessageContract(WrapperName = "visualizzaElencoStatoInvii", WrapperNamespace = "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it", IsWrapped = true)]
    public class visualizzaElencoStatoInviiRequest
    {
        [MessageBodyMember(Order = 0)] public ElencoSinteticoStatoInviiDTO objTS;
        public visualizzaElencoStatoInviiRequest() { }
        public visualizzaElencoStatoInviiRequest(ElencoSinteticoStatoInviiDTO objTS) { this.objTS = objTS; }
    }

    [MessageContract(WrapperName = "visualizzaElencoStatoInviiResponse", WrapperNamespace = "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it", IsWrapped = true)]
    public class visualizzaElencoStatoInviiResponse
    {
        [MessageBodyMember(Order = 0)] public ElencoSinteticoStatoInviiDTO visualizzaElencoStatoInviiReturn;
    }
}

namespace SAR_Lazio.NreService
{
    [System.Xml.Serialization.XmlType(Namespace = "http://lottorichiesta.xsd.nre.mirsac.sanita.finanze.it")]
    public class LottoRichiestaNRE
    {
        public string CFMedico { get; set; }
        public string CodRegione { get; set; }
        public string IdentificativoLotto { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it")]
    public class LottoRicevutaNRE
    {
        public string CodRegione { get; set; }
        public string CodRagLotto { get; set; }
        public string IdentificativoLotto { get; set; }
        public string CodLotto { get; set; }
        public string CFMedico { get; set; }
        public string CodEsito { get; set; }
        public string Esito { get; set; }
    }

    [MessageContract(IsWrapped = false)]
    public class richiestaLottoRequest
    {
        [MessageBodyMember(Namespace = "http://lottorichiesta.xsd.nre.mirsac.sanita.finanze.it", Order = 0)] public LottoRichiestaNRE LottoRichiestaNRE;
        public richiestaLottoRequest() { }
        public richiestaLottoRequest(LottoRichiestaNRE LottoRichiestaNRE) { this.LottoRichiestaNRE = LottoRichiestaNRE; }
    }

    [MessageContract(IsWrapped = false)]
    public class richiestaLottoResponse
    {
        [MessageBodyMember(Namespace = "http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it", Order = 0)] public LottoRicevutaNRE LottoRicevutaNRE;
    }
}

namespace SAR_Lazio.sarServiceInvio
{
    public class ParametriInvio
    {
        public string nomeFileAllegato { get; set; }
    }

    public class RicevutaInvio
    {
        public string codiceEsito { get; set; }
        public string descrizioneEsito { get; set; }
        public string protocolloSAC { get; set; }
    }

    [MessageContract(WrapperName = "inviaFileSanita", WrapperNamespace = "urn:attachment.ws.it", IsWrapped = true)]
    public class inviaFileSanitaRequest
    {
        [MessageBodyMember(Order = 0)] public ParametriInvio parametri;
        [MessageBodyMember(Order = 1)] public byte[] allegato;
        public inviaFileSanitaRequest() { }
        public inviaFileSanitaRequest(ParametriInvio parametri, byte[] allegato) { this.parametri = parametri; this.allegato = allegato; }
    }

    [MessageContract(WrapperName = "inviaFileSanitaResponse", WrapperNamespace = "urn:attachment.ws.it", IsWrapped = true)]
    public class inviaFileSanitaResponse
    {
        [MessageBodyMember(Order = 0)] public RicevutaInvio ricevuta;
    }
}

namespace SAR_Lazio.ListaAssistitiMedicoService
{
    [System.Xml.Serialization.XmlType(TypeName = "BustaTSElenco", Namespace = "http://elencoassistiti.ejb.auxservices.mir.sanita.finanze.it")]
    public class BustaTS : InserimentoAssistitoService.BustaTS { }

    public class ElencoAssistitiDTO : BustaTS
    {
        public string pinCodeIn { get; set; }
        public string codFiscMed { get; set; }
        public string codRegMedIn { get; set; }
        public string codAslMedIn { get; set; }
        public bool? isOperazioneValida { get; set; }
        public InserimentoAssistitoService.MessageObj[] listaMessaggi { get; set; }
        public InserimentoAssistitoService.AssistitoDTO[] elencoAssistiti { get; set; }
    }

    public class visualizzaElencoAssistiti
    {
        public ElencoAssistitiDTO elencoAssistitiDTO { get; set; }
    }

    public class visualizzaElencoAssistitiResponse
    {
        public ElencoAssistitiDTO visualizzaElencoAssistitiReturn { get; set; }
    }

    [MessageContract(IsWrapped = false)]
    public class visualizzaElencoAssistitiRequest
    {
        [MessageBodyMember(Namespace = "http://elencoassistiti.ejb.auxservices.mir.sanita.finanze.it", Order = 0)] public visualizzaElencoAssistiti visualizzaElencoAssistiti;
    }

    [MessageContract(IsWrapped = false)]
    public class visualizzaElencoAssistitiResponse1
    {
        [MessageBodyMember(Namespace = "http://elencoassistiti.ejb.auxservices.mir.sanita.finanze.it", Order = 0)] public visualizzaElencoAssistitiResponse visualizzaElencoAssistitiResponse;
    }
}

namespace SAR_Lazio.ListaEsentiRedditoService
{
    public class ListaEsentiRedditoDTO
    {
        public string codiceErrore { get; set; }
        public string descrizioneErrore { get; set; }
        public string[] assistitiEsenti { get; set; }
    }

    [MessageContract(WrapperName = "listaEsentiPerReddito", WrapperNamespace = "http://ejbs", IsWrapped = true)]
    public class listaEsentiPerRedditoRequest { }

    [MessageContract(WrapperName = "listaEsentiPerRedditoResponse", WrapperNamespace = "http://ejbs", IsWrapped = true)]
    public class listaEsentiPerRedditoResponse
    {
        [MessageBodyMember(Namespace = "http://ejbs", Order = 0)] public ListaEsentiRedditoDTO listaEsentiPerRedditoReturn;
    }
}

namespace SAR_Lazio.EsenzioniPatologiaAssistitoService
{
    public class esenzioniPatologiaPerAssistito
    {
        public string codiceFiscaleAssistito { get; set; }
        public string codiceFiscaleMedico { get; set; }
    }

    public class RisultatoEsenzioniPatologiaAssistito
    {
        public string codiceEsito { get; set; }
        public string descrizioneEsito { get; set; }
    }

    public class esenzioniPatologiaPerAssistitoResponse
    {
        public RisultatoEsenzioniPatologiaAssistito @return { get; set; }
    }

    [MessageContract(IsWrapped = false)]
    public class esenzioniPatologiaPerAssistitoRequest
    {
        [MessageBodyMember(Namespace = "http://www.regione.lazio.it/esenzionepatologia", Order = 0)] public esenzioniPatologiaPerAssistito esenzioniPatologiaPerAssistito;
    }

    [MessageContract(IsWrapped = false)]
    public class esenzioniPatologiaPerAssistitoResponse1
    {
        [MessageBodyMember(Namespace = "http://www.regione.lazio.it/esenzionepatologia", Order = 0)] public esenzioniPatologiaPerAssistitoResponse esenzioniPatologiaPerAssistitoResponse;
    }
}
