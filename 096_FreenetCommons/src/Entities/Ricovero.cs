/*
 * Settable data holder with no behaviour or validation.
 */
using System;

namespace Freenet.Commons.Entities
{
    public class Ricovero
    {
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Dataingresso { get; set; }
        public string Diagnosiingresso { get; set; }
        public string Strutturaricovero { get; set; }
        public DateTime? Datadimissione { get; set; }
        public string Diagnosidimissione { get; set; }
        public string Note { get; set; }
    }
}
