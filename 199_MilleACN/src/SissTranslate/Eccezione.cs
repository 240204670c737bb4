/*
 * Holds one exception entry as six independent string values. Each value is read and written
 * through a property over its own private field, with no checks or conversion between them.
 */
namespace MilleACN.SissTranslate
{
    public class Eccezione
    {
        #region VARIABILI DI CLASSE
        /// <summary>
        /// None of these fields is initialised, so a new instance reports null for every property
        /// rather than empty strings until a setter runs.
        /// </summary>
        private string _codice;
        private string _descrizione;
        private string _nomeCampo;
        private string _descEccezioneCampo;
        private string _codiceEccezioneCampo;
        private string _roi;


        public string Codice
        {
            get { return _codice; }
            set { _codice = value; }
        }

        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }
        public string NomeCampo
        {
            get { return _nomeCampo; }
            set { _nomeCampo = value; }
        }
        public string DescEccezioneCampo
        {
            get { return _descEccezioneCampo; }
            set { _descEccezioneCampo = value; }
        }
        public string CodiceEccezioneCampo
        {
            get { return _codiceEccezioneCampo; }
            set { _codiceEccezioneCampo = value; }
        }
        public string ROI
        {
            get { return _roi; }
            set { _roi = value; }
        }
        #endregion
    }
}
