/*
 * Defines the IComune contract and its Comune implementation, a record of six string properties
 * that Indirizzo holds through the interface. Each property reads or writes its backing field with
 * no checks or formatting, so every value is null until set.
 */
namespace Beans
{
    public interface IComune
    {
        string Nome { get; set; }
        string CodiceCatastale { get; set; }
        string CodiceIstat { get; set; }
        string Provincia { get; set; }
        string Cap { get; set; }
        string CodiceRegione { get; set; }
    }
    /// <summary>
    /// Cap, Provincia and CodiceRegione here are kept apart from the same-named values on Indirizzo
    /// and Asl. Setting one never updates the others, so callers must keep them in step if they
    /// need to match.
    /// </summary>
    public class Comune:IComune
    {
        private string nome;
        private string codicecatastale;
        private string codiceistat;
        private string provincia;
        private string cap;
        private string codiceregione;

        #region Properiety
        
        public string Nome
        {
            get { return nome; }
            set { nome = value;  }
        }
        public string CodiceCatastale
        {
            get { return codicecatastale; }
            set { codicecatastale = value; }
        }
        public string CodiceIstat
        {
            get { return codiceistat; }
            set { codiceistat = value; }
        }
        public string Provincia
        {
            get { return provincia; }
            set { provincia = value; }
        }
        public string Cap
        {
            get { return cap; }
            set { cap = value; }
        }
        public string CodiceRegione
        {
            get { return codiceregione; }
            set { codiceregione = value; }
        }
        #endregion Properiety
    }
}
