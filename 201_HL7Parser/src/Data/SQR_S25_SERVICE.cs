/*
 * Holds one entry of the SERVICES list in SQR_S25_RESOURCES, each part through a plain get/set
 * property. An entry has an ID, code and description strings, a DateTime, and the
 * CVPcode/CVPdescription pair.
 */
using System;

namespace HL7Parser.Data {

    public class SQR_S25_SERVICE {
        private string _ID;
        private string _PRESTAZIONE_CODICE;
        private string _PRESTAZIONE_DESCRIZIONE;
        /// <summary>
        /// A DateTime is a value type, so unlike the string fields it can never be null. An
        /// unassigned value is the default DateTime instead.
        /// </summary>
        private DateTime _PRESTAZIONE_DATA;
        private string _CVPcode;
        private string _CVPdescription;

        public string ID {
            get {
                return _ID;
            }
            set {
                _ID = value;
            }
        }

        public string PRESTAZIONE_CODICE {
            get {
                return _PRESTAZIONE_CODICE;
            }
            set {
                _PRESTAZIONE_CODICE = value;
            }
        }

        public string PRESTAZIONE_DESCRIZIONE {
            get {
                return _PRESTAZIONE_DESCRIZIONE;
            }
            set {
                _PRESTAZIONE_DESCRIZIONE = value;
            }
        }

        public DateTime PRESTAZIONE_DATA {
            get {
                return _PRESTAZIONE_DATA;
            }
            set {
                _PRESTAZIONE_DATA = value;
            }
        }

        public string CVPcode {
            get {
                return _CVPcode;
            }
            set {
                _CVPcode = value;
            }
        }

        public string CVPdescription {
            get {
                return _CVPdescription;
            }
            set {
                _CVPdescription = value;
            }
        }

        public SQR_S25_SERVICE() {
            _ID = null;
            _PRESTAZIONE_CODICE = null;
            _PRESTAZIONE_DESCRIZIONE = null;
            // new DateTime() equals DateTime.MinValue. A reader checking whether PRESTAZIONE_DATA
            // was ever set therefore compares against DateTime.MinValue.
            _PRESTAZIONE_DATA = new DateTime();
            _CVPcode = null;
            _CVPdescription = null;
        }
    }
}
