/*
 * Makes PianoTerapeuticoNota97 the XmlSerializer root element around one schedaValutazioneNota97
 * and one schedaFollowUpNota97 child; either child is omitted from the output while its property
 * is null.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "PianoTerapeuticoNota97")]
    public class PianoTerapeuticoNota97
    {
        /// <summary>
        /// For a nested object, the name in this XmlElement decides the element name and the nested
        /// class's XmlRoot is ignored; here the two names match.
        /// </summary>
        [XmlElement(ElementName = "schedaValutazioneNota97")]
        public SchedaValutazioneNota97 SchedaValutazioneNota97 { get; set; }
        [XmlElement(ElementName = "schedaFollowUpNota97")]
        public SchedaFollowUpNota97 SchedaFollowUpNota97 { get; set; }
    }
}
