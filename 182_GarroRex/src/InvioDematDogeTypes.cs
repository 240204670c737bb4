using System.Xml.Serialization;

// Added: the DOGE send request and receipt that ArsenalInvioPrescritto sends and reads and
// CallPrescriptionService fills and checks. The generated InvioDematDogeServiceReference that holds
// the request is left out (its HL7 v2 types are declared nowhere) and the receipt is declared
// nowhere; these carry only the members the library uses, the request's by the generated names.
namespace GarroRex.InvioDematDogeServiceReference
{
    public class InvioPrescrittoRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico1 { get; set; }
        public string cfMedico2 { get; set; }
        public string codRegione { get; set; }
        public string codASLAo { get; set; }
        public string codStruttura { get; set; }
        public string codSpecializzazione { get; set; }
        public string nre { get; set; }
        public string codiceAss { get; set; }
        public string cognNome { get; set; }
        public TipoPrescrizioneEnum tipoPrescrizione { get; set; }
        public string codDiagnosi { get; set; }
        public string descrizioneDiagnosi { get; set; }
        public string dataCompilazione { get; set; }
        public InvioPrescrittoRichiestaDispReg dispReg { get; set; }

        [XmlArrayItem("DettaglioPrescrizione")]
        public dettaglioPrescrizioneType[] ElencoDettagliPrescrizioni { get; set; }
    }

    public class dettaglioPrescrizioneType
    {
        public string codProdPrest { get; set; }
        public string descrProdPrest { get; set; }
        public string quantita { get; set; }
        public string prescrizione1 { get; set; }
        public object descrTestoLiberoNote { get; set; }
    }

    /// <summary>The free-text note of a line, typed in the request (ArsenalInvioPrescritto lists it as an extra type).</summary>
    public class descrTestoLiberoNoteType
    {
        [XmlElement("code")]
        public string[] code { get; set; }
    }

    public enum TipoPrescrizioneEnum
    {
        NPR,
        NPA,
        PA
    }

    public enum InvioPrescrittoRichiestaDispReg
    {
        [XmlEnum("0")] Item0 = 0,
        [XmlEnum("3")] Item3 = 3
    }

    public class InvioPrescrittoRicevuta
    {
        public string nre { get; set; }
        public string codAutenticazione { get; set; }
        public string dataInserimento { get; set; }
        public string codEsitoInserimento { get; set; }
        public ElencoComunicazioniType ElencoComunicazioni { get; set; }

        [XmlArrayItem("ErroreRicetta")]
        public erroreRicettaType[] ElencoErroriRicette { get; set; }
    }

    public class ElencoComunicazioniType
    {
        [XmlElement("Comunicazione")]
        public comunicazioneType[] Comunicazione { get; set; }
    }

    public class comunicazioneType
    {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    public class erroreRicettaType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }
}
