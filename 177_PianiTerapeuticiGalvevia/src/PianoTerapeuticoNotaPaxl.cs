/*
 * XML root for a Paxl plan that can carry an evaluation sheet, a follow-up sheet, or both.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "PianoTerapeuticoNotaPaxl")]
    public class PianoTerapeuticoNotaPaxl
    {
        [XmlElement(ElementName = "schedaValutazioneNotaPaxl")]
        public SchedaValutazioneNotaPaxl SchedaValutazioneNotaPaxl { get; set; }

        /// <summary>
        /// On serialization a null sheet is left out, and on deserialization a missing element
        /// leaves its property null.
        /// </summary>
        [XmlElement(ElementName = "schedaFollowUpNotaPaxl")]
        public SchedaFollowUpNotaPaxl SchedaFollowUpNotaPaxl { get; set; }
    }
}
