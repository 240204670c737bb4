/*
 * Pairs an error code and description with a list of Eccezione entries.
 */
using System.Collections.Generic;

namespace MilleACN.SissTranslate
{
    public class EsitoNegativo
    {
        private string _codiceErrore;

        public string CodiceErrore
        {
            get { return _codiceErrore; }
            set { _codiceErrore = value; }
        }
        private string _descErrore;

        public string DescErrore
        {
            get { return _descErrore; }
            set { _descErrore = value; }
        }
        /// <summary>
        /// The list starts empty rather than null, so callers can add entries without creating it
        /// first.
        /// </summary>
        private List<Eccezione> _eccezioni = new List<Eccezione>();

        public List<Eccezione> Eccezioni
        {
            get { return _eccezioni; }
            // Replacing the list is allowed, and a null passed here makes Eccezioni return null.
            set { _eccezioni = value; }
        }
            
    }
}
