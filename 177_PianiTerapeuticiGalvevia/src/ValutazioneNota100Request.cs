/*
 * Nests the shared BaseRequest beside one ValutazioneNota100; neither is created by default.
 */
namespace PianiTerapeutici_Galvevia
{
    public class ValutazioneNota100Request
    {
        public BaseRequest baseRequest { get; set; }
        public ValutazioneNota100 valutazioneNota100 { get; set; }
    }
}
