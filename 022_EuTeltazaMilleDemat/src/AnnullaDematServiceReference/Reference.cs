// The receipt of the national demat cancellation (AnnullaPrescrittoRicevuta) as the X1V1 gate
// (015, DEMAT_X1V1) reads it from the gateway's reply: the members it fills and reads.
namespace Eu.Teltaza.MilleDemat.AnnullaDematServiceReference
{
    public class AnnullaPrescrittoRicevuta
    {
        public string nre { get; set; }
        public string codEsitoAnnullamento { get; set; }
        public erroreRicettaType[] ElencoErroriRicette { get; set; }
        public comunicazioneType[] ElencoComunicazioni { get; set; }
    }

    public class erroreRicettaType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string progPresc { get; set; }
        public string tipoErrore { get; set; }
    }

    public class comunicazioneType
    {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }
}
