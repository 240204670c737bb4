/*
 * Wraps a single Apierror under apierror, which stays null until assigned, so readers must check
 * it.
 */
namespace WelvaVio
{
    public class Failure
    {
        private Apierror _apierror;

        public Apierror apierror
        {
            get
            {
                return _apierror;
            }
            set
            {
                _apierror = value;
            }
        }
    }
}
