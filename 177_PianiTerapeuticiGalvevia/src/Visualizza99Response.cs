/*
 * Holds a large flat result, mostly strings, with two ints, a nested QuestionCat and
 * ResidenzaPaziente, plus the pdf, protocolloTransazione and timestamp fields seen in the other
 * response types. Twenty-four members form six terapia kinds, Altro, Laba, LabaIcs, LabaIcsLama,
 * LabaLama and Lama, each in four forms: terapiaX, terapiaXProposta, noteTerapiaX and
 * noteTerapiaXProposta. A new kind therefore needs all four members added to stay symmetric.
 */
namespace PianiTerapeutici_Galvevia
{
    public class Visualizza99Response
    {
        public string codSpecializzazione { get; set; }
        public string condizPaziente1 { get; set; }
        public string condizPaziente2 { get; set; }
        public string dataFollowUp { get; set; }
        public string fev1 { get; set; }
        public string fev1Fvc { get; set; }
        /// <summary>
        /// The noteTerapia strings line up one-to-one with the terapia strings further down by
        /// their shared suffix.
        /// </summary>
        public string noteTerapiaAltro { get; set; }
        public string noteTerapiaAltroProposta { get; set; }
        public string noteTerapiaLaba { get; set; }
        public string noteTerapiaLabaIcs { get; set; }
        public string noteTerapiaLabaIcsLama { get; set; }
        public string noteTerapiaLabaIcsLamaProposta { get; set; }
        public string noteTerapiaLabaIcsProposta { get; set; }
        public string noteTerapiaLabaLama { get; set; }
        public string noteTerapiaLabaLamaProposta { get; set; }
        public string noteTerapiaLabaProposta { get; set; }
        public string noteTerapiaLama { get; set; }
        public string noteTerapiaLamaProposta { get; set; }
        public string pdf { get; set; }
        /// <summary>
        /// posologia and prescrizione are ints, so they read 0 when never set rather than null,
        /// unlike the string fields around them.
        /// </summary>
        public int posologia { get; set; }
        public int prescrizione { get; set; }
        public string protocolloTransazione { get; set; }
        /// <summary>
        /// Null unless assigned; it then carries the eight strings A through H.
        /// </summary>
        public QuestionCat questionCat { get; set; }
        public string questionmMrc { get; set; }
        public ResidenzaPaziente residenzaPaziente { get; set; }
        public string specializzazioneClinica { get; set; }
        public string telefMedico { get; set; }
        /// <summary>
        /// terapEfficace and the terapInefficace and terapNonTollerata variants are independent
        /// strings; this type keeps no relation among them.
        /// </summary>
        public string terapEfficace { get; set; }
        public string terapInefficace { get; set; }
        public string terapInefficaceDisap { get; set; }
        public string terapInefficaceDisapRiac { get; set; }
        public string terapInefficaceRiac { get; set; }
        public string terapNonTollerata { get; set; }
        public string terapiaAltro { get; set; }
        public string terapiaAltroProposta { get; set; }
        public string terapiaLaba { get; set; }
        public string terapiaLabaIcs { get; set; }
        public string terapiaLabaIcsLama { get; set; }
        public string terapiaLabaIcsLamaProposta { get; set; }
        public string terapiaLabaIcsProposta { get; set; }
        public string terapiaLabaLama { get; set; }
        public string terapiaLabaLamaProposta { get; set; }
        public string terapiaLabaProposta { get; set; }
        public string terapiaLama { get; set; }
        public string terapiaLamaProposta { get; set; }
        public string timestamp { get; set; }
        public string unitaOper { get; set; }
        /// <summary>
        /// Stored apart from fev1 and fev1Fvc; nothing here keeps the pairs consistent.
        /// </summary>
        public string valoreFev { get; set; }
        public string valoreFev1Fvc { get; set; }
    }
}
