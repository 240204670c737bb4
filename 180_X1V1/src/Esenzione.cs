/*
 * Holds an exemption Codice with optional DataRilascio and DataScadenza, unvalidated.
 */
using System;

namespace X1V1
{
    public class Esenzione
    {
        public string Codice { get; set; }
        public DateTime? DataRilascio { get; set; }
        public DateTime? DataScadenza { get; set; }
    }
}
