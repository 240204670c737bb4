/*
 * Unlike FollowUpNota97Request and the other baseRequest wrappers, adds numProtocollo beside
 * BaseRequest and the ValutazioneNota97 body.
 */
namespace PianiTerapeutici_Galvevia
{
    public class ValutazioneNota97Request
    {
        public BaseRequest baseRequest { get; set; }
        public string numProtocollo { get; set; }
        public ValutazioneNota97 valutazioneNota97 { get; set; }
    }
}
