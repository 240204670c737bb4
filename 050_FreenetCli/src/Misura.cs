/*
 * Carries nine string fields for one record, and every one starts as an empty string.
 */
using Newtonsoft.Json;

namespace FreenetCli
{
    class Misura
    {
        /// <summary>
        /// Setting each property to string.Empty means a new instance has no null property values.
        /// </summary>
        public Misura()
        {
            peso = string.Empty;
            altezza = string.Empty;
            cvita = string.Empty;
            ccranio = string.Empty;
            pmin = string.Empty;
            pmax = string.Empty;
            freqc = string.Empty;
            empty = string.Empty;
            data = string.Empty;
        }
        public string peso { get; set; }
        public string altezza { get; set; }
        public string cvita { get; set; }
        public string ccranio { get; set; }
        public string pmin { get; set; }
        public string pmax { get; set; }
        public string freqc { get; set; }
        public string empty { get; set; }
        public string data { get; set; }

    }
}
