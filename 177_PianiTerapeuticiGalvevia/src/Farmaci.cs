/*
 * Describes one entry of the farmaci list in ValutazioneNota100 as three strings.
 */
namespace PianiTerapeutici_Galvevia
{
    public class Farmaci
    {
        public string principioAttivo { get; set; }
        public string posologia { get; set; }
        public string valorePosologia { get; set; }
    }
}
