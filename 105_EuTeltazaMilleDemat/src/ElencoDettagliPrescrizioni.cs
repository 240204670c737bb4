/*
 * Holds one record of text values, each kept in a private field and exposed through a property
 * whose getter returns that field and whose setter overwrites it. No value is validated, converted
 * or derived, so whatever a caller assigns, including null or an empty string, is exactly what
 * later reads return.
 */
namespace Eu.Teltaza.MilleDemat
{
    public class ElencoDettagliPrescrizioni
    {
        /// <summary>
        /// Backing fields start as null, so reading a property that was never set yields null
        /// rather than an empty string.
        /// </summary>
        private string _codProdPrest;
        private string _descrProdPrest;
        /// <summary>
        /// quantita is a string, so a value such as "2" is kept as text; any numeric check or
        /// arithmetic falls to the code that reads it.
        /// </summary>
        private string _quantita;
        private string _tdl;
        private string _descrTestoLiberoNote;
        /// <summary>
        /// prescrizione1 and prescrizione2 are separate slots; setting one leaves the other
        /// unchanged.
        /// </summary>
        private string _prescrizione1;
        private string _prescrizione2;
        private string _posologia;
        private string _durataTrattamento;
        private string _modalitaImpiego;
        private string _preparazFarmaceutica;
        /// <summary>
        /// numRipetibilita is also text, so "3", "03" and "three" are all accepted and stored as
        /// different values.
        /// </summary>
        private string _numRipetibilita;
        private string _validitaFarm;
        /// <summary>
        /// Each public property name is its field name without the leading underscore; renaming one
        /// changes the public member that callers compile against.
        /// </summary>
        public string codProdPrest
        {
            get
            {
                return _codProdPrest;
            }
            set
            {
                _codProdPrest = value;
            }
        }
        public string descrProdPrest
        {
            get
            {
                return _descrProdPrest;
            }
            set
            {
                _descrProdPrest = value;
            }
        }
        public string quantita
        {
            get
            {
                return _quantita;
            }
            set
            {
                _quantita = value;
            }
        }
        public string tdl
        {
            get
            {
                return _tdl;
            }
            set
            {
                _tdl = value;
            }
        }
        public string descrTestoLiberoNote
        {
            get
            {
                return _descrTestoLiberoNote;
            }
            set
            {
                _descrTestoLiberoNote = value;
            }
        }
        public string prescrizione1
        {
            get
            {
                return _prescrizione1;
            }
            set
            {
                _prescrizione1 = value;
            }
        }
        public string prescrizione2
        {
            get
            {
                return _prescrizione2;
            }
            set
            {
                _prescrizione2 = value;
            }
        }
        public string posologia
        {
            get
            {
                return _posologia;
            }
            set
            {
                _posologia = value;
            }
        }
        public string durataTrattamento
        {
            get
            {
                return _durataTrattamento;
            }
            set
            {
                _durataTrattamento = value;
            }
        }
        public string modalitaImpiego
        {
            get
            {
                return _modalitaImpiego;
            }
            set
            {
                _modalitaImpiego = value;
            }
        }
        public string preparazFarmaceutica
        {
            get
            {
                return _preparazFarmaceutica;
            }
            set
            {
                _preparazFarmaceutica = value;
            }
        }
        public string numRipetibilita
        {
            get
            {
                return _numRipetibilita;
            }
            set
            {
                _numRipetibilita = value;
            }
        }
        public string validitaFarm
        {
            get
            {
                return _validitaFarm;
            }
            // A set replaces the previous value outright; no earlier value is kept.
            set
            {
                _validitaFarm = value;
            }
        }
    }
}
