/*
 * Holds four string values (ID, PRESIDIO_ID, OID_STRUTTURE and PRESIDIO_DESCRIZIONE) through plain
 * pass-through properties. Instances of this type are the values of the LOCATIONS list in
 * SQR_S25_RESOURCES.
 */
namespace HL7Parser.Data {
    public class SQR_S25_LOCATION_RESOURCE {
        private string _ID;
        private string _PRESIDIO_ID;
        private string _OID_STRUTTURE;
        private string _PRESIDIO_DESCRIZIONE;

        public string ID {
            get {
                return _ID;
            }
            set {
                _ID = value;
            }
        }

        public string PRESIDIO_ID {
            get {
                return _PRESIDIO_ID;
            }
            set {
                _PRESIDIO_ID = value;
            }
        }

        public string OID_STRUTTURE {
            get {
                return _OID_STRUTTURE;
            }
            set {
                _OID_STRUTTURE = value;
            }
        }

        public string PRESIDIO_DESCRIZIONE {
            get {
                return _PRESIDIO_DESCRIZIONE;
            }
            set {
                _PRESIDIO_DESCRIZIONE = value;
            }
        }

        /// <summary>
        /// Nulls all four fields, the same as their defaults, so every property reads null until a
        /// caller sets it.
        /// </summary>
        public SQR_S25_LOCATION_RESOURCE() {
            _ID = null;
            _PRESIDIO_ID = null;
            _OID_STRUTTURE = null;
            _PRESIDIO_DESCRIZIONE = null;
        }
    }
}
