/*
 * Holds text values for one InfoAnagAssistito record, each in a private field behind a get/set
 * property that stores and returns the value unchanged. Callers fill it one property at a time in
 * any order, and properties left unset read back as null.
 */
namespace Eu.Teltaza.MilleDemat
{
    public class InfoAnagAssistito
    {
        /// <summary>
        /// codiceIdentificativo is stored as given; nothing here enforces a format, a length or
        /// uniqueness across objects.
        /// </summary>
        private string _codiceIdentificativo;
        private string _nome;
        private string _cognome;
        /// <summary>
        /// dataNascita is kept as a string, so no date parsing happens here and a value in any
        /// format, or an impossible date, is accepted unchanged.
        /// </summary>
        private string _dataNascita;
        private string _fonteAssistito;
        private string _aslIscrizione;
        private string _distrettoIscrizione;
        private string _cittadinanza;
        private string _comuneRiferimento;
        private string _indirizzoRiferimento;
        private string _provincia;
        /// <summary>
        /// cap is text rather than a number, which keeps leading zeros: "00100" stays five
        /// characters, where an int would hold 100.
        /// </summary>
        private string _cap;
        /// <summary>
        /// email and telefono are not checked for format, and null and an empty string are both
        /// accepted and stay distinct.
        /// </summary>
        private string _email;
        private string _telefono;
        /// <summary>
        /// codFiscaleMMG is an independent value; nothing in this class links it to any field of
        /// another object.
        /// </summary>
        private string _codFiscaleMMG;
        /// <summary>
        /// A getter returns the last value set, so two reads with no set in between return the same
        /// string reference.
        /// </summary>
        public string codiceIdentificativo
        {
            get
            {
                return _codiceIdentificativo;
            }
            set
            {
                _codiceIdentificativo = value;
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
        public string dataNascita
        {
            get
            {
                return _dataNascita;
            }
            set
            {
                _dataNascita = value;
            }
        }
        public string fonteAssistito
        {
            get
            {
                return _fonteAssistito;
            }
            set
            {
                _fonteAssistito = value;
            }
        }
        public string aslIscrizione
        {
            get
            {
                return _aslIscrizione;
            }
            set
            {
                _aslIscrizione = value;
            }
        }
        public string distrettoIscrizione
        {
            get
            {
                return _distrettoIscrizione;
            }
            set
            {
                _distrettoIscrizione = value;
            }
        }
        public string cittadinanza
        {
            get
            {
                return _cittadinanza;
            }
            set
            {
                _cittadinanza = value;
            }
        }
        public string comuneRiferimento
        {
            get
            {
                return _comuneRiferimento;
            }
            set
            {
                _comuneRiferimento = value;
            }
        }
        public string indirizzoRiferimento
        {
            get
            {
                return _indirizzoRiferimento;
            }
            set
            {
                _indirizzoRiferimento = value;
            }
        }
        public string provincia
        {
            get
            {
                return _provincia;
            }
            set
            {
                _provincia = value;
            }
        }
        public string cap
        {
            get
            {
                return _cap;
            }
            set
            {
                _cap = value;
            }
        }
        public string email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }
        /// <summary>
        /// telefono is a string, so separators, spaces and a leading plus sign are kept exactly as
        /// entered.
        /// </summary>
        public string telefono
        {
            get
            {
                return _telefono;
            }
            set
            {
                _telefono = value;
            }
        }
        public string codFiscaleMMG
        {
            get
            {
                return _codFiscaleMMG;
            }
            set
            {
                _codFiscaleMMG = value;
            }
        }
    }
}
