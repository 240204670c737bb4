/*
 * Holds Indirizzo data as seven strings: Via, Civico, Citta, CAP, Provincia, Tipologia and ISTAT.
 * It can be created empty and filled through the setters, or filled at once by the seven-argument
 * constructor.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class Indirizzo
    {
        #region Public Constructors

        public Indirizzo()
        {
        }

        /// <summary>
        /// The first argument, indirizzo, fills Via, and the other six map in order. All seven are
        /// strings, so the compiler cannot catch two swapped arguments.
        /// </summary>
        public Indirizzo(string indirizzo, string civico, string citta, string cap, string provincia, string tipologia, string istat)
        {
            Via = indirizzo;
            Civico = civico;
            Citta = citta;
            CAP = cap;
            Provincia = provincia;
            Tipologia = tipologia;
            ISTAT = istat;
        }

        #endregion Public Constructors

        #region Public Properties

        public string Via
        {
            get; set;
        }

        public string Civico
        {
            get; set;
        }

        public string Citta
        {
            get; set;
        }

        public string CAP
        {
            get; set;
        }

        public string Provincia
        {
            get; set;
        }

        public string Tipologia
        {
            get; set;
        }

        public string ISTAT
        {
            get; set;
        }

        #endregion Public Properties
    }
}
