/*
 * Holds the same string members, under the same names, as ElencoDettagliPrescrizioni, each behind
 * a get/set property that stores and returns the value unchanged. Richiesta keeps instances of
 * this class in its prescrizioneRicettaBiancaList, so this is the type that list's items take.
 */
namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// Neither this class nor ElencoDettagliPrescrizioni derives from the other, so a value of one
    /// type cannot be assigned to a variable of the other; their properties must be read and
    /// written separately.
    /// </summary>
    public class Prescrizione
    {
        /// <summary>
        /// Fields start as null, so an item added to a list without being filled reads null for
        /// every property.
        /// </summary>
        private string _codProdPrest;
        private string _descrProdPrest;
        /// <summary>
        /// quantita is text; "2" and "02" are both accepted and kept as different strings.
        /// </summary>
        private string _quantita;
        /// <summary>
        /// tdl is stored as given; nothing here interprets or checks it.
        /// </summary>
        private string _tdl;
        private string _descrTestoLiberoNote;
        private string _prescrizione1;
        private string _prescrizione2;
        /// <summary>
        /// posologia and durataTrattamento are free text; neither is parsed into a number or a
        /// duration here.
        /// </summary>
        private string _posologia;
        private string _durataTrattamento;
        private string _modalitaImpiego;
        private string _preparazFarmaceutica;
        /// <summary>
        /// numRipetibilita and validitaFarm are strings too, so no range is enforced and a negative
        /// or non-numeric entry is kept unchanged.
        /// </summary>
        private string _numRipetibilita;
        private string _validitaFarm;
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
            set
            {
                // Assigning replaces the previous value; no earlier value is kept.
                _validitaFarm = value;
            }
        }
    }
}
