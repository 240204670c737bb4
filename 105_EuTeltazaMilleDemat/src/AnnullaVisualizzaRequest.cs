/*
 * Carries four string values in a mutable object. Every property passes straight through to its
 * private field, so nothing is validated, trimmed or defaulted, and unset values stay null.
 */
namespace Eu.Teltaza.MilleDemat
{
    public class AnnullaVisualizzaRequest
    {
        private string _cfMedico;
        private string _codASLAo;

        private string _codiceIdentificativo;
        private string _nrbe;

        public string cfMedico
        {
            get { return _cfMedico; }
            set { _cfMedico = value; }
        }

        public string codASLAo
        {
            get { return _codASLAo; }
            set { _codASLAo = value; }
        }

        public string codiceIdentificativo
        {
            get { return _codiceIdentificativo; }
            set { _codiceIdentificativo = value; }
        }

        public string nrbe
        {
            get { return _nrbe; }
            set { _nrbe = value; }
        }
    }
}
