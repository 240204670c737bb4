/*
 * Plain data holder with four string properties and one DateTime, so DataScadenza is held as a
 * typed value rather than as text.
 */
using System;

namespace Calsavio.BELVATO
{
    public class LottiResponse
    {
        #pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// The IDE1006 naming-style suppression wraps only this one property.
        /// </summary>
        public string CodiceLotto { get; set; }
        #pragma warning restore IDE1006 // Naming Styles
        public DateTime DataScadenza { get; set; }
        public string CodiceAIC { get; set; }
        public string CodiceNomeCommerciale { get; set; }
        public string CodiceAssociazione { get; set; }
    }
}
