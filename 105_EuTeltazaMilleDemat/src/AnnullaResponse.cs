/*
 * Holds five string values in a mutable object. Each property reads and writes one private backing
 * field with no checks, so any value, including null, is stored as given and returned unchanged.
 */
namespace Eu.Teltaza.MilleDemat
{
    public class AnnullaResponse
    {
        private string _nrbe;
        private string _pinNrbe;

        private string _protocolloTransazione;
        private string _dataRicezione;
        private string _codEsitoAnnullamento;

        /// <summary>
        /// The property names are lower case as they stand, and renaming one changes the public
        /// member name that every caller binds to.
        /// </summary>
        public string nrbe
        {
            get { return _nrbe; }
            set { _nrbe = value; }
        }

        public string pinNrbe
        {
            get { return _pinNrbe; }
            set { _pinNrbe = value; }
        }

        public string protocolloTransazione
        {
            get { return _protocolloTransazione; }
            set { _protocolloTransazione = value; }
        }

        public string dataRicezione
        {
            get { return _dataRicezione; }
            set { _dataRicezione = value; }
        }

        public string codEsitoAnnullamento
        {
            get { return _codEsitoAnnullamento; }
            set { _codEsitoAnnullamento = value; }
        }
    }
}
