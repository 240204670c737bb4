/*
 * Plain data holder of settable string properties with no logic or validation, so any property may
 * stay null or hold any text.
 */
using Newtonsoft.Json;
using System.Net.Http;

namespace TorriTro
{
    public class PradDetail
    {
        public string DiagnosiPrevalente { get; set; }
        public string DiagnosiConcomitante { get; set; }

        /// <summary>
        /// Nothing here keeps these Descr strings consistent with the matching properties above.
        /// </summary>
        public string DiagnosiPrevalenteDescr { get; set; }
        public string DiagnosiConcomitanteDescr { get; set; }
        public string Autonomia { get; set; }
        public string DisturbiComportamentali { get; set; }
        public string SupportoSociale { get; set; }
        public string Mobilita { get; set; }
        public string DisturbiCognitivi { get; set; }
        public string FragilitaFamiliare { get; set; }
    }
}
