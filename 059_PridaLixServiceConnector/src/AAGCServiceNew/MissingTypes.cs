// Data types of the AAGCServiceNew proxy that its generated files in the repo lack; members are the ones the callers use
// and, for the registry's patients, the identity the host reads in PridaLixCom's XML.
namespace PridaLix.ServiceConnector.AAGCServiceNew {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class accessoDomiciliareRequest {
        public string oraInizio { get; set; }
        public string oraFine { get; set; }
        public string numQta { get; set; }
        public string identificativoIntervento { get; set; }
        public string flagFestivoPrefestivo { get; set; }
        public int[] elencoPrestazioni { get; set; }
        public string descrizioniNote { get; set; }
        public string dataAccesso { get; set; }
        public string codiceErogatore { get; set; }
        public string codiceCategoriaOperatore { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class annullaPianoTerapeuticoDemResponse {
        public string codEsito { get; set; }
        public string protocolloTransazione { get; set; }
        public elencoErrori[] elencoErrori { get; set; }
        public elencoComunicazioni[] elencoComunicazioni { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class assistibileGetAssistibileInAnagrafe {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class assistibiliResponse {
        public assistibileGetAssistibili[] elenco { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class assistitoPianoECareValidArruolRequest {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class deleteMovimentoLottoResItem {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class elencoAssistibiliPianoECare {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class elencoComunicazioni {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class elencoErrori {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class esenzioniAttiveResponse {
        public gruppoListaEsenti[] elencoGruppi { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class filtroGrp {
        public string cognome { get; set; }
        public string nome { get; set; }
        public string dataNascita { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getElencoPAIDomiciliareCriteriRicerca {
        public elencoPAIDomiciliareRequest criteriRicerca { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getElencoPAIDomiciliareResponseReturn {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public paiDomiciliareResponse @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getElencoPAIResponseReturn {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public elencoPAIResponse @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getMovimentiLottoResponseItem {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getPianoAssistenzialeDomiciliareResponseReturn {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public pianoAssistenzialeDomiciliareResponse @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class insertBilancioDiSaluteRequest {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class insertPrestazioneAggiuntivaRequest {
        public string codiceFiscaleAssistito { get; set; }
        public string codRegionale { get; set; }
        public string codPrestazione { get; set; }
        public string QtaPrestazioni { get; set; }
        public string DateErogazionePrestazione { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class interruzioneAnticipataResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class interventoPAIResponse {
        public string numAccessi { get; set; }
        public string idInterventoPAI { get; set; }
        public attivitaAssistenzialeResponse[] elencoAttivitaAssistenziale { get; set; }
        public string codTipoIntervento { get; set; }
        public string codTipoFrequenza { get; set; }
        public string codCategoriaOperatore { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class listaAssistitiMedicoResponse {
        public assistitoGetListaAssistitiMedico[] elencoAssistiti { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class listaEsentiResponse {
        public assistitoEsente[] elencoAssistiti { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class listaScelteRevocheResponse {
        public sceltaRevoca[] elencoScelteRevoche { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class periodoSospensioneResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class pianoTerapeuticoDemRequest {
        public string argomento { get; set; }
        public byte[] documento { get; set; }
        public string nomeFileAllegato { get; set; }
        public string tipoOperazione { get; set; }
        public string numProtocollo { get; set; }
        public string codStruttura { get; set; }
        public string codSpecializzazione { get; set; }
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string cfMedico { get; set; }
        public string cfAssistito { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class pianoTerapeuticoDemResponse {
        public string codEsito { get; set; }
        public string protocolloTransazione { get; set; }
        public elencoErrori[] elencoErrori { get; set; }
        public elencoComunicazioni[] elencoComunicazioni { get; set; }
        public byte[] documento { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class responsabileResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setAccessoDomiciliareResponseReturn {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public bool @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setAnnullaPianoTerapeuticoDem2 {
        public pianoTerapeuticoDemRequest pianoTerapeuticoVo { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setAssistitiPianoECareResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setElencoAssistibiliPianoECareRequest {
        public datiOperatore datiOperatore { get; set; }
        public datiApplicativo datiApplicativo { get; set; }
        public string codiceRegionale { get; set; }
        public assistitoPianoECareValidArruolRequest[] assistitiInviatiPianoECare { get; set; }
        public string totaleAssistitiInviati { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setElencoAssistibiliPianoECareResponse {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public setAssistitiPianoECareResponse @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setInsertBilancioDiSaluteMedicoPLSResponseReturn {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setInsertPrestazioneAggiuntivaMedicoBaseResponseReturn {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public insertPrestazioneAggiuntivaResponse @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setMovimentoLottoResItem {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setPianoTerapeuticoDem2 {
        public pianoTerapeuticoDemRequest pianoTerapeuticoVo { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setVaccinazioneResItem {
        public esitoVaccinazione successo { get; set; }
        public Errore[] errore { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class statoGravidanzaItem {
        public string stato { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class updateMovimentoLottoResItem {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class updatePianoTerapeuticoDemResponse {
        public string codEsito { get; set; }
        public string protocolloTransazione { get; set; }
        public elencoErrori[] elencoErrori { get; set; }
        public elencoComunicazioni[] elencoComunicazioni { get; set; }
        public string numProtocollo { get; set; }
        public string dataInserimento { get; set; }
        public byte[] pdf { get; set; }
        public string timestamp { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class insertPrestazioneAggiuntivaResponse {
        public bool esitoInserimento { get; set; }
    }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class assistitoGetListaAssistitiMedico {
        public string codiceFiscale { get; set; }
        public string cognome { get; set; }
        public string nome { get; set; }
        public string dataNascita { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class assistitoEsente {
        public string codiceFiscale { get; set; }
        public gruppoListaEsenti[] elencoGruppi { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class assistibileGetAssistibili {
        public string codiceFiscale { get; set; }
        public string cognome { get; set; }
        public string nome { get; set; }
        public string dataNascita { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class sceltaRevoca {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class annullaPianoTerapeuticoDemRequest : pianoTerapeuticoDemRequest {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setAnnullaPianoTerapeuticoDemResponse2 {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public annullaPianoTerapeuticoDemResponse @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class attivitaAssistenzialeResponse {
        public string idPrestazioneLEA { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class updatePianoTerapeuticoDemRequest : pianoTerapeuticoDemRequest {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setPianoTerapeuticoDemResponse2 {
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public updatePianoTerapeuticoDemResponse @return { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class gruppoListaEsenti {
        public esenzioneListaEsenti[] elencoEsenzioni { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class esenzioneListaEsenti {
        public string codice { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class esitoVaccinazione {
        public string esito { get; set; }
        public string idVaccinazione { get; set; }
    }
}
