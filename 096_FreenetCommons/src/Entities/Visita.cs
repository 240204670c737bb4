/*
 * Settable data holder with no validation; its one DateTime is non-nullable, so an unset value
 * reads as DateTime.MinValue.
 */
using System;

namespace Freenet.Commons.Entities
{
    public class Visita
    {
        public DateTime Data { get; set; }
        public string Tipo { get; set; }
        public string ICD9 { get; set; }
        public string Diagnosi { get; set; }
        public string Note { get; set; }
    }
}
