/*
 * Carries a subset of the Arruolamento fields (program, patient, enroller and consent), all
 * strings with no validation.
 */
namespace WelvaVio
{
    // Modello per la richiesta di revoca
    public class Revoca
    {
        public string idProgramma { get; set; }
        public string idAssistito { get; set; }
        public string cfArruolatore { get; set; }
        public string ruoloArruolatore { get; set; }
        public string consensoInformato { get; set; }
    }
}
