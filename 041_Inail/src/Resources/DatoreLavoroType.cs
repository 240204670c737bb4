/*
 * Holds a plain record of two strings and a nested DomicilioType, exposed through get/set
 * properties with no validation. The constructor fills every field, so a fresh instance reads as
 * empty strings and an empty address object rather than nulls.
 */
namespace Inail.Resources
{
    public class DatoreLavoroType
    {
        private string ragioneSociale;

        private DomicilioType domicilio;

        private string mansioneAttuale;

        public string RagioneSociale
        {
            get
            {
                return ragioneSociale;
            }
            set
            {
                ragioneSociale = value;
            }
        }

        public DomicilioType Domicilio
        {
            get
            {
                return domicilio;
            }
            set
            {
                domicilio = value;
            }
        }

        public string MansioneAttuale
        {
            get
            {
                return mansioneAttuale;
            }
            set
            {
                mansioneAttuale = value;
            }
        }

        /// <summary>
        /// Only the starting state is guaranteed non-null; the setters still accept null later.
        /// </summary>
        public DatoreLavoroType()
        {
            ragioneSociale = string.Empty;
            domicilio = new DomicilioType();
            mansioneAttuale = string.Empty;
        }
    }
}
