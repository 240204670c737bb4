/*
 * Maps a follow-up form to XML through System.Xml.Serialization. Each PascalCase property is
 * written under the camelCase element named in its XmlElement attribute, so renaming a C# property
 * does not change the output. Every property is a string, so XmlSerializer leaves out any that are
 * null and writes no nil marker. Its 29 elements cover most of FollowUpNota97, plus argomento and
 * cfAssistito, which FollowUpNota97Request keeps in its BaseRequest, and ruoloMedico, which the
 * other forms lack.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor, here the implicit one, and a public
    /// setter on each property to read this type back.
    /// </summary>
    [XmlRoot(ElementName = "schedaFollowUpNota97")]
    public class SchedaFollowUpNota97
    {
        [XmlElement(ElementName = "argomento")]
        public string Argomento { get; set; }
        [XmlElement(ElementName = "ruoloMedico")]
        public string RuoloMedico { get; set; }
        [XmlElement(ElementName = "telefMedico")]
        public string TelefMedico { get; set; }
        [XmlElement(ElementName = "cfAssistito")]
        public string CfAssistito { get; set; }
        /// <summary>
        /// A single string here, while FollowUpNota97 nests a ResidenzaPaziente object; the four
        /// ResidenzaPaziente fields get no elements of their own.
        /// </summary>
        [XmlElement(ElementName = "residenzaPaziente")]
        public string ResidenzaPaziente { get; set; }
        [XmlElement(ElementName = "assFarm")]
        public string AssFarm { get; set; }
        [XmlElement(ElementName = "motivazIrreg")]
        public string MotivazIrreg { get; set; }
        [XmlElement(ElementName = "manifestEmorr")]
        public string ManifestEmorr { get; set; }
        [XmlElement(ElementName = "motivazManifestEmorr")]
        public string MotivazManifestEmorr { get; set; }
        [XmlElement(ElementName = "ricovOsp")]
        public string RicovOsp { get; set; }
        [XmlElement(ElementName = "motivazRicovOsp")]
        public string MotivazRicovOsp { get; set; }
        [XmlElement(ElementName = "modifTerap")]
        public string ModifTerap { get; set; }
        [XmlElement(ElementName = "motivazModifTerap")]
        public string MotivazModifTerap { get; set; }
        [XmlElement(ElementName = "eventiAvversi")]
        public string EventiAvversi { get; set; }
        [XmlElement(ElementName = "motivazEventiAvversi")]
        public string MotivazEventiAvversi { get; set; }
        [XmlElement(ElementName = "creatinPlasm")]
        public string CreatinPlasm { get; set; }
        [XmlElement(ElementName = "velFiltrGlom")]
        public string VelFiltrGlom { get; set; }
        [XmlElement(ElementName = "altriEsami")]
        public string AltriEsami { get; set; }
        [XmlElement(ElementName = "terapConferm")]
        public string TerapConferm { get; set; }
        /// <summary>
        /// The C# casing TargetINR differs from its neighbours, but ElementName decides the XML
        /// name, so the element is still targetInr.
        /// </summary>
        [XmlElement(ElementName = "targetInr")]
        public string TargetINR { get; set; }
        [XmlElement(ElementName = "specifAvk")]
        public string SpecifAvk { get; set; }
        [XmlElement(ElementName = "propStrategTerap")]
        public string PropStrategTerap { get; set; }
        [XmlElement(ElementName = "specifNaoDoac")]
        public string SpecifNaoDoac { get; set; }
        /// <summary>
        /// The four posolPrescr properties are declared E, A, D, R here but D, A, E, R in
        /// SchedaValutazioneNota97; no XmlElement sets Order, so these attributes pin no element
        /// order.
        /// </summary>
        [XmlElement(ElementName = "posolPrescrE")]
        public string PosolPrescrE { get; set; }
        [XmlElement(ElementName = "posolPrescrA")]
        public string PosolPrescrA { get; set; }
        [XmlElement(ElementName = "posolPrescrD")]
        public string PosolPrescrD { get; set; }
        [XmlElement(ElementName = "posolPrescrR")]
        public string PosolPrescrR { get; set; }
        [XmlElement(ElementName = "motivRiduzDose")]
        public string MotivRiduzDose { get; set; }
        /// <summary>
        /// Kept as text, so XmlSerializer writes the string as it is, with no date formatting or
        /// check.
        /// </summary>
        [XmlElement(ElementName = "dataFollowUp")]
        public string DataFollowUp { get; set; }
    }
}
