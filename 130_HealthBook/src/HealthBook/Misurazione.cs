/*
 * Measurement objects for blood glucose and INR results, with values kept as strings. Each
 * CloneFromMw maps a local bean into one of these objects: the id goes through clsRC4.StrToHexStr,
 * and both dataora and inseritoIl come from the same execution date formatted by
 * DateFunctions.FormattaDataOra. The execution date is the only date the mapping uses, so the two
 * timestamps never differ for cloned records.
 */
namespace HealthBook
{
    using global::Beans;
    using System;

    /// <summary>
    /// Blood glucose reading; glucosio holds the value as text.
    /// </summary>
    public class MisuraGLICEMIA
    {
        private string _id;
        private string _dataora;
        private string _inseritoIl;
        private string _glucosio;
        private string _note;

        public string id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public string dataora
        {
            get
            {
                return _dataora;
            }

            set
            {
                _dataora = value;
            }
        }

        public string inseritoIl
        {
            get
            {
                return _inseritoIl;
            }

            set
            {
                _inseritoIl = value;
            }
        }

        public string glucosio
        {
            get
            {
                return _glucosio;
            }

            set
            {
                _glucosio = value;
            }
        }

        public string note {
            get
            {
                return _note;
            }

            set
            {
                _note = value;
            }
        }

        /// <summary>
        /// The note is set to an empty string because the bean supplies none; the insertion time is
        /// copied from the execution date rather than kept separate.
        /// </summary>
        public static MisuraGLICEMIA CloneFromMw(Glicemia glicemiaMw)
        {
            return new MisuraGLICEMIA
            {
                id = HealthBook.Utility.clsRC4.StrToHexStr(glicemiaMw.Id),
                glucosio = glicemiaMw.Valore,
                dataora = HealthBook.Utility.DateFunctions.FormattaDataOra(glicemiaMw.DataEsecuzione),
                inseritoIl = HealthBook.Utility.DateFunctions.FormattaDataOra(glicemiaMw.DataEsecuzione),
                note = String.Empty
            };
        }
    }

    /// <summary>
    /// INR reading, which can also carry a MINSAN code, drug name and dosage alongside the result.
    /// </summary>
    public class MisuraINR
    {
        private string _id;
        private string _dataora;
        private string _inseritoIl;
        private string _valore;
        private string _minsan;
        private string _farmaco;
        private string _dosaggio;
        private string _note;
        
        public string id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public string dataora
        {
            get
            {
                return _dataora;
            }

            set
            {
                _dataora = value;
            }
        }

        public string inseritoIl
        {
            get
            {
                return _inseritoIl;
            }

            set
            {
                _inseritoIl = value;
            }
        }

        public string valore
        {
            get
            {
                return _valore;
            }

            set
            {
                _valore = value;
            }
        }

        public string MINSAN
        {
            get
            {
                return _minsan;
            }

            set
            {
                _minsan = value;
            }
        }

        public string farmaco
        {
            get
            {
                return _farmaco;
            }

            set
            {
                _farmaco = value;
            }
        }

        public string dosaggio
        {
            get
            {
                return _dosaggio;
            }

            set
            {
                _dosaggio = value;
            }
        }

        public string note
        {
            get
            {
                return _note;
            }

            set
            {
                _note = value;
            }
        }

        /// <summary>
        /// Only id, value, dates and note are filled from the Accertamento; MINSAN, farmaco and
        /// dosaggio stay null and must be set by the caller. The result text is copied to valore
        /// unchanged, and the note comes from Nota.
        /// </summary>
        public static MisuraINR CloneFromMw(Accertamento inrMw)
        {
            var inr = new MisuraINR()
            {
                id = HealthBook.Utility.clsRC4.StrToHexStr(inrMw.Id),
                valore = inrMw.Risultato,
                dataora = HealthBook.Utility.DateFunctions.FormattaDataOra(inrMw.DataEsecuzione),
                inseritoIl = HealthBook.Utility.DateFunctions.FormattaDataOra(inrMw.DataEsecuzione),
                note = inrMw.Nota
            };

            return inr;
        }
    }
    
}
