/*
 * Defines IIndirizzo and Indirizzo, an address record that also implements IAddress. Comune holds
 * an IComune that starts as an empty Comune, so it reads as non-null until it is replaced.
 */
namespace Beans
{
    public interface IIndirizzo
    {
        string Via { get; set; }
        string Numero { get; set; }
        IComune Comune { get; set; }
        string Cap { get; set; }
        string Provincia { get; set; }
    }
    public class Indirizzo : IIndirizzo, Eu.Teltaza.MilleCommons.Beans.IAddress
    {
        private string via;
        private string numero;
        /// <summary>
        /// Starting with a Comune lets callers write Comune.Nome without assigning a Comune first.
        /// Setting Comune to null removes that.
        /// </summary>
        private IComune comune = new Comune();
        private string cap;
        private string provincia;

        public string Via
        {
            get { return via; }
            set { via = value; }
        }
        public string Numero
        {
            get { return numero; }
            set { numero = value; }
        }
        public IComune Comune
        {
            get { return comune; }
            set { comune = value; }
        }
        public string Cap
        {
            get { return cap; }
            set { cap = value; }
        }
        public string Provincia
        {
            get { return provincia; }
            set { provincia = value; }
        }
    }
}
