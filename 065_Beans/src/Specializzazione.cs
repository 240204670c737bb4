/*
 * Read-only code and name pair for a specialty, with a ToString that joins them. The parameterless
 * constructor leaves both values null.
 */
namespace Beans
{
    /// <summary>
    /// Specializzazione usata in plugin ht gestione specialita
    /// </summary>
    public class Specializzazione
    {
        #region Constructors
        public Specializzazione()
        {
            
        }

        public Specializzazione( string Codice, string Nome )
        {
            this.codice = Codice;
            this.nome = Nome;
        }

        /// <summary>
        /// Joins code and name with " - ", so "A1" and "Cardio" give "A1 - Cardio". Null parts
        /// concatenate as empty, so a default instance prints " - ".
        /// </summary>
        public override string ToString()
        {
            return this.codice + " - " + this.nome;
        }
        #endregion

        private string codice;
        public string Codice
        {
            get { return codice; }
        }
        private string nome;
        public string Nome
        {
            get { return nome; }
        }
    }
}
