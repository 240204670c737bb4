/*
 * XML root for a Nota 100 evaluation plan, holding a single schedaValutazioneNota100 child sheet.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "PianoTerapeuticoNota100")]
    public class PianoTerapeuticoNota100
    {
        [XmlElement(ElementName = "schedaValutazioneNota100")]
        public SchedaValutazioneNota100 SchedaValutazioneNota100 { get; set; }
    }
}
