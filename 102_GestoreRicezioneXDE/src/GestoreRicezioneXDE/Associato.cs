/*
 * Holds one associate's surname, first name and cfis value as plain properties with no checks, so
 * any of them may be null; cmain fills one per associate, with null names already turned into
 * empty strings, before sorting the list.
 */
namespace GestoreRicezioneXDE
{
    /// <summary>
    /// Classe per la gestione dei dati dell'associante
    /// </summary>
    public class Associato
    {
        private string cogn;
        private string nm;
        private string cf;
        public string cognome
        {
            get
            {
                return cogn;
            }
            set
            {
                cogn = value;
            }
        }

        public string nome
        {
            get
            {
                return nm;
            }
            set
            {
                nm = value;
            }
        }

        public string cfis
        {
            get
            {
                return cf;
            }
            set
            {
                cf = value;
            }
        }

        /// <summary>
        /// Joins surname and name with one space, so cognome "A" and nome "B" display as "A B"; a
        /// null part adds nothing and leaves the space in place.
        /// </summary>
        public override string ToString()
        {
            return this.cognome + " " + this.nome;
        }
    }
}
