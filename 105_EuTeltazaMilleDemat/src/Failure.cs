/*
 * Wraps a single Apierror in one property, which stays null until it is set.
 */
namespace Eu.Teltaza.MilleDemat
{
    public class Failure
    {
        private Apierror _apierror;

        public Apierror apierror
        {
            get { return _apierror; }
            set { _apierror = value; }
        }
    }
}
