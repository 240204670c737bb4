using System.Collections.Generic;

namespace WelvaVio
{
    // Modello per le prestazioni di primo livello
    public class PrestazioniPrimoLivello
    {
        public string codiceMinisteriale { get; set; }
        public string denominazione { get; set; }
        /// <summary>
        /// When true, the test takes lot data (code, product, expiry) in the enrollment.
        /// </summary>
        public bool flagLotto { get; set; }
        /// <summary>
        /// Can be null if never assigned; callers should check before iterating.
        /// </summary>
        public List<Esito> esito { get; set; }
    }
}
