/*
 * Holds seven string values for one person record, each in a private field behind a get/set
 * property of the same name without the underscore. Nothing validates, trims or formats the
 * values. The class has no constructor, so every property reads null until it is assigned, and
 * callers must check for both null and empty strings.
 */
namespace WelvaVio
{
    public class AnagraficaBeneficiarioDTO
    {
        private string _codTipBeneficiario;

        private string _codiceFiscaleAssistito;

        private string _cognome;

        private string _mail;

        private string _nome;

        private string _numCellulare;

        private string _sesso;

        public string codiceFiscaleAssistito
        {
            get
            {
                return _codiceFiscaleAssistito;
            }
            set
            {
                _codiceFiscaleAssistito = value;
            }
        }

        public string mail
        {
            get
            {
                return _mail;
            }
            set
            {
                _mail = value;
            }
        }

        public string numCellulare
        {
            get
            {
                return _numCellulare;
            }
            set
            {
                _numCellulare = value;
            }
        }

        public string cognome
        {
            get
            {
                return _cognome;
            }
            set
            {
                _cognome = value;
            }
        }

        public string nome
        {
            get
            {
                return _nome;
            }
            set
            {
                _nome = value;
            }
        }

        /// <summary>
        /// Kept as a free string here, while VaccinazioniList types its sesso property as the
        /// member-less Sesso class, so a value cannot be copied across by simple assignment.
        /// </summary>
        public string sesso
        {
            get
            {
                return _sesso;
            }
            set
            {
                _sesso = value;
            }
        }

        public string codTipBeneficiario
        {
            get
            {
                return _codTipBeneficiario;
            }
            set
            {
                _codTipBeneficiario = value;
            }
        }
    }
}
