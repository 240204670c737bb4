/*
 * Holds two strings as a plain record. Both start empty and are set through pass-through
 * properties. Neither is parsed or validated, so callers are responsible for their format and
 * content.
 */
namespace Inail.Resources
{
    public class TelefonoType
    {
        private string prefissoInternazionale;
        private string numero;
        public string PrefissoInternazionale
        {
            get
            {
                return prefissoInternazionale;
            }
            set
            {
                prefissoInternazionale = value;
            }
        }

        public string Numero
        {
            get
            {
                return numero;
            }
            set
            {
                numero = value;
            }
        }

        public TelefonoType()
        {
            prefissoInternazionale = string.Empty;
            numero = string.Empty;
        }
    }
}
