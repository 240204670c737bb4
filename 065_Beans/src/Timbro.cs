/*
 * Holds six text lines as separate properties with no logic between them, and User keeps one of
 * these objects in TimbroRicetta.
 */
namespace Beans
{
    public class Timbro
    {
        /// <summary>
        /// Every line starts as string.Empty, so an unset line reads as empty rather than null,
        /// though each setter accepts and stores null.
        /// </summary>
        private string _riga1 = string.Empty;
        public string Riga1
        {
            get
            {
                return _riga1;
            }
            set
            {
                _riga1 = value;
            }
        }
        private string _riga2 = string.Empty;
        public string Riga2
        {
            get
            {
                return _riga2;
            }
            set
            {
                _riga2 = value;
            }
        }
        private string _riga3 = string.Empty;
        public string Riga3
        {
            get
            {
                return _riga3;
            }
            set
            {
                _riga3 = value;
            }
        }
        private string _riga4 = string.Empty;
        public string Riga4
        {
            get
            {
                return _riga4;
            }
            set
            {
                _riga4 = value;
            }
        }
        private string _riga5 = string.Empty;
        public string Riga5
        {
            get
            {
                return _riga5;
            }
            set
            {
                _riga5 = value;
            }
        }

        private string _riga6 = string.Empty;
        public string Riga6
        {
            get
            {
                return _riga6;
            }
            set
            {
                _riga6 = value;
            }
        }
    }
}
