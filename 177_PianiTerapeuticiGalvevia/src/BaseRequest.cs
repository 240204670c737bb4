/*
 * Groups six string fields that ValutazioneNota97Request, ValutazioneNota100Request,
 * FollowUpNota97Request and both wrappers in ValutazionePaxlovidRequest.cs nest as baseRequest.
 */
namespace PianiTerapeutici_Galvevia
{
    public class BaseRequest
    {
        public string argomento { get; set; } 
        public string cfAssistito { get; set; }
        public string cfMedico { get; set; }
        public string codAslAo { get; set; }
        public string codSpecializzazione { get; set; } 
        public string codStruttura { get; set; }
    }
}
