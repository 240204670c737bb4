/*
 * Lists the six BaseRequest fields flat rather than nesting a BaseRequest, and adds numProtocollo,
 * the same extra field ValutazioneNota97Request carries.
 */
namespace PianiTerapeutici_Galvevia
{
    public class VisualizzaPrimaSchedaRequest
    {
        public string argomento { get; set; }
        public string cfAssistito { get; set; }
        public string cfMedico { get; set; }
        public string codAslAo { get; set; }
        public string codSpecializzazione { get; set; }
        public string codStruttura { get; set; }
        public string numProtocollo { get; set; }
    }
}
