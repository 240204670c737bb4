/*
 * Models a patient's medical problem by extending StoriaClinica, and through it ProblemaBase. It
 * adds classification, state, highlighting and exemption fields and a block of extra MAXIMA
 * fields. It also offers string-keyed access: Load walks parallel key and value arrays, calling
 * SetValuey for each pair, and ValueFromKey reads values back by the same keys. Both resolve keys
 * to the inherited Icd9, Descrizione and DataInizio.
 */
using System;
using System.Collections.Generic;
using Beans.Interface;

namespace Beans
{
    public class Problema : StoriaClinica, IProblemaPrescritto
    {
        /// <summary>
        /// Classe, Stato and Modalita default to an empty string, while CodiceEsenzione and both
        /// nullable dates start null.
        /// </summary>
        private string classe = string.Empty;
        /// <summary>
        /// <classe></classe>
        /// </summary>
        public string Classe
        {
            get { return classe; }
            set { classe = value; }
        }

        private string stato = string.Empty;
        /// <summary>
        /// <stato></stato>
        /// </summary>
        public string Stato
        {
            get { return stato; }
            set { stato = value; }
        }

        private string modalita = string.Empty;
        /// <summary>
        /// <modalita></modalita>
        /// </summary>
        public string Modalita
        {
            get { return modalita; }
            set { modalita = value; }
        }

        private bool evidenza;
        /// <summary>
        /// - Problema:Pag.hiome dei problemi
        /// - ProblemaPrescritto:in evidenza
        /// </summary>
        /// <remarks>
        /// <evidenza>
        /// </evidenza>
        /// <evidenza>
        /// </evidenza>
        /// </remarks>
        public bool Evidenza
        {
            get { return evidenza; }
            set { evidenza = value; }
        }

        private DateTime? dataRegistrazione;
        /// <summary>
        /// <data_registrazione></data_registrazione>
        /// </summary>
        public DateTime? DataRegistrazione
        {
            get { return dataRegistrazione; }
            set { dataRegistrazione = value; }
        }

        private DateTime? datafine;
        /// <summary>
        /// <data_fine>Data di fine problema</data_fine>
        /// </summary>
        public DateTime? DataFine
        {
            get { return datafine; }
            set { datafine = value; }
        }

        private string codiceEsenzione;
        /// <summary>
        /// <codice_esenzione></codice_esenzione>
        /// </summary>
        public string CodiceEsenzione
        {
            get { return codiceEsenzione; }
            set { codiceEsenzione = value; }
        }

        #region "MAXIMA"

        /// <summary>
        /// <codice_esterno></codice_esterno>
        /// </summary>
        /// 
        private string _codiceEsterno = string.Empty;
        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set { this._codiceEsterno = value; }
        }


        private bool _pubblicabile = false;
        /// <summary>
        /// <pubblicabile>true se pubblico</pubblicabile>
        /// </summary>
        public bool Pubblicabile
        {
            get { return _pubblicabile; }
            set { this._pubblicabile = value; }
        }

        private string _cluster = string.Empty;
        /// <summary>
        /// cluster del problema configurabile 
        /// </summary>

        public string Cluster
        {
            get { return _cluster; }
            set { _cluster = value; }
        }

        /// <summary>
        /// - lista di problemi aggregati quando presenti nei profili
        /// </summary>
        /// 
        private List<StoriaClinica> _problemiAggregati = new List<StoriaClinica>();
        /// <summary>
        /// Starts as an empty list, so reading it never gives null unless a caller assigns null
        /// through the setter.
        /// </summary>
        public List<StoriaClinica> ProblemiAggregati
        {
            get { return _problemiAggregati; }
            set { _problemiAggregati = value; }
        }

        private bool _starred = false;
        /// <summary>
        /// - lo stecketto non è mai stato usato
        /// </summary>
        /// 
        public bool Stellato
        {
            get { return _starred; }
            set { _starred = value; }
        }
        #endregion

        #region IValoriConKey Members

        private bool pianoInInfo = false;
        public bool PianoInInfo
        {
            get { return pianoInInfo; }
            set { pianoInInfo = value; }
        }

        /// <summary>
        /// Pairs keys and values by index, so values must be at least as long as keys; otherwise an
        /// IndexOutOfRangeException is thrown partway through. Extra values are ignored. Pairs
        /// apply in order, so a repeated key, or both name keys, leaves the last value written.
        /// </summary>
        public void Load(string[] keys, string[] values)
        {
            for (int Index = 0; Index < keys.Length; Index++)
            {
                SetValuey(keys[Index], values[Index]);
            }
        }

        /// <summary>
        /// Keys not listed in the switch are ignored without error. Both nome_problema and
        /// nome_allergia write the same Descrizione.
        /// </summary>
        public void SetValuey(string key_name, string value)
        {
            switch (key_name)
            {
                case "codice_icd9_cm":
                    Icd9 = value;
                    break;

                case "nome_problema":
                    Descrizione = value;
                    break;

                case "nome_allergia":
                    Descrizione = value;
                    break;

                // DateTime.TryParse uses the current culture, so whether a given date string is
                // accepted depends on the machine's culture settings.
                case "data_inizio":
                    DateTime _d;
                    // On a parse failure DataInizio is left null.
                    DataInizio = DateTime.TryParse(value, out _d) ? _d : (DateTime?)null;
                    break;
            }
        }

        /// <summary>
        /// Returns an empty string for any unlisted key. nome_allergia and nome_problema both
        /// return Descrizione, whichever key set it.
        /// </summary>
        public string ValueFromKey(string key_name)
        {
            string _result = string.Empty;
            switch (key_name)
            {
                case "codice_icd9_cm":
                    _result = Icd9;
                    break;

                case "nome_allergia":
                    _result = Descrizione;
                    break;

                case "nome_problema":
                    _result = Descrizione;
                    break;

                // The date is rendered as yyyy-MM-dd whatever format was loaded, so the string
                // returned can differ from the one given to SetValuey.
                case "data_inizio":
                    // Missing or unparsed date gives "[N/A]".
                    _result = !DataInizio.HasValue ? "[N/A]" : DataInizio.Value.ToString("yyyy-MM-dd");
                    break;
            }

            return _result;
        }

        #endregion
    }
}
