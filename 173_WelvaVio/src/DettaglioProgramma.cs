/*
 * Holds a program's detail, including its first-level services, as settable properties.
 */
using System.Collections.Generic;

namespace WelvaVio
{
    // Modello per il dettaglio del programma
    public class DettaglioProgramma
    {
        public string id { get; set; }
        public string mesiRientroPrimoLivello { get; set; }
        public string descrizione { get; set; }
        /// <summary>
        /// Starts null; nothing here creates an empty list.
        /// </summary>
        public List<PrestazioniPrimoLivello> prestazioniPrimoLivello { get; set; }
    }
}
