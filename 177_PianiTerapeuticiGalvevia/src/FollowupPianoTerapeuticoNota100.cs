/*
 * XML root for a Nota 100 follow-up plan. It shares the PianoTerapeuticoNota100 root name with the
 * evaluation plan but holds a schedaFollowUpNota100 child instead.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "PianoTerapeuticoNota100")]
    public class FollowupPianoTerapeuticoNota100
    {
        [XmlElement(ElementName = "schedaFollowUpNota100")]
        public SchedaFollowUpNota100 SchedaFollowUpNota100 { get; set; }
    }
}
