/*
 * Plain data class of settable properties with no logic: identifiers, an insertion time, a base64
 * payload, and the status, error and descriptive fields listed after them.
 */
using System;
using System.Xml.Serialization;

namespace Elvetia.NORVATEC.Contract
{
    public class Promemoria
    {
        public string NRE { get; set; }
        public string CodiceIdentificativo { get; set; }
        public DateTime DataInserimento { get; set; }
        /// <summary>
        /// Holds the payload as base64 text, and nothing in this class decodes it.
        /// </summary>
        public string base64Promemoria { get; set; }

        // campi aggiuntivi per l'esercizio dei servizi on-line
        public string Descrizione { get; set; }
        public string IdPrescrizione { get; set; }
        /// <summary>
        /// Status and ErrorCode are plain ints, with no enum or range check here.
        /// </summary>
        public int Status { get; set; }
        public int ErrorCode { get; set; }

        public bool IsCredenzialiLocked { get; set; }

        public string StatusDescr { get; set; }
        public string DatasetVersion { get; set; }
        public string Id { get; set; }
        public string ShortProject { get; set; }
        public string DisposizioniRegionali { get; set; }
    }
}
