/*
 * An exemption record holding a code, a number, a name, an abbreviation and an ICD-9 code, exposed
 * through IEsenzioneBase.
 */
namespace Beans
{
    public class EsenzioneBase : IEsenzioneBase
    {
        /// <summary>
        /// Every field starts as null. Richiesta creates an empty instance for each new request, so
        /// its EsenzioneApplicata has null fields until they are filled.
        /// </summary>
        private string codice;

        public string Codice
        {
            get { return this.codice; }
            set { this.codice = value; }
        }
        private string numero;

        public string Numero
        {
            get { return this.numero; }
            set { this.numero = value; }
        }
        private string nome;

        public string Nome
        {
            get { return this.nome; }
            set { this.nome = value; }
        }
        private string sigla;

        public string Sigla
        {
            get { return this.sigla; }
            set { this.sigla = value; }
        }
        private string icd9;

        public string Icd9
        {
            get { return this.icd9; }
            set { this.icd9 = value; }
        }
    }
}
