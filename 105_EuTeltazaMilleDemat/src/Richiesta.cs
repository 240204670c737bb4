/*
 * Holds the values of one Richiesta: a group of strings plus a list of Prescrizione items, each
 * behind a get/set property with no logic of its own. Callers set the strings and assign a list;
 * the object keeps the list reference it receives, not a copy, so later changes made through any
 * reference to that list are visible here.
 */
using System.Collections.Generic;
namespace Eu.Teltaza.MilleDemat
{
    public class Richiesta
    {
        /// <summary>
        /// cap is a string, so a value such as "00100" keeps its leading zeros.
        /// </summary>
        private string _cap;
        /// <summary>
        /// cfMedico and the other string fields are stored unchecked; null, empty or malformed
        /// values are accepted.
        /// </summary>
        private string _cfMedico;
        private string _codASLAo;
        private string _codiceIdentificativoAssistito;
        private string _comune;
        /// <summary>
        /// dataCompilazione is text, so no date is parsed or checked here.
        /// </summary>
        private string _dataCompilazione;
        private string _indirMedico;
        private string _numIscrizAlbo;
        private string _provincia;
        private string _telefMedico;
        /// <summary>
        /// codDiagnosi and descrizioneDiagnosi are separate fields; nothing keeps them consistent
        /// with each other.
        /// </summary>
        private string _codDiagnosi;
        private string _descrizioneDiagnosi;
        private string _specialClinica;
        /// <summary>
        /// The list starts as null, not empty, so code that reads prescrizioneRicettaBiancaList
        /// before one is assigned must test for null before reading Count or looping over it.
        /// </summary>
        private List<Prescrizione> _prescrizioneRicettaBiancaList;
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
        public string cfMedico
        {
            get
            {
                return _cfMedico;
            }
            set
            {
                _cfMedico = value;
            }
        }
        public string codASLAo
        {
            get
            {
                return _codASLAo;
            }
            set
            {
                _codASLAo = value;
            }
        }
        public string codiceIdentificativoAssistito
        {
            get
            {
                return _codiceIdentificativoAssistito;
            }
            set
            {
                _codiceIdentificativoAssistito = value;
            }
        }
        public string comune
        {
            get
            {
                return _comune;
            }
            set
            {
                _comune = value;
            }
        }
        public string dataCompilazione
        {
            get
            {
                return _dataCompilazione;
            }
            set
            {
                _dataCompilazione = value;
            }
        }
        public string indirMedico
        {
            get
            {
                return _indirMedico;
            }
            set
            {
                _indirMedico = value;
            }
        }
        public string numIscrizAlbo
        {
            get
            {
                return _numIscrizAlbo;
            }
            set
            {
                _numIscrizAlbo = value;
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
        public string telefMedico
        {
            get
            {
                return _telefMedico;
            }
            set
            {
                _telefMedico = value;
            }
        }
        public string codDiagnosi
        {
            get
            {
                return _codDiagnosi;
            }
            set
            {
                _codDiagnosi = value;
            }
        }
        public string descrizioneDiagnosi
        {
            get
            {
                return _descrizioneDiagnosi;
            }
            set
            {
                _descrizioneDiagnosi = value;
            }
        }
        public string specialClinica
        {
            get
            {
                return _specialClinica;
            }
            set
            {
                _specialClinica = value;
            }
        }
        public List<Prescrizione> prescrizioneRicettaBiancaList
        {
            get
            {
                // The getter returns the stored list itself, so adding or removing items through
                // it changes this object's contents.
                return _prescrizioneRicettaBiancaList;
            }
            set
            {
                // The setter keeps the caller's reference; one list assigned to two Richiesta
                // objects is shared by both, and assigning null clears it.
                _prescrizioneRicettaBiancaList = value;
            }
        }
    }
}
