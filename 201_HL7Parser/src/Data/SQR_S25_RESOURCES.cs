/*
 * Ties one ID and a codiceProposta to two sorted, string-keyed collections: one of SQR_S25_SERVICE
 * and one of SQR_S25_LOCATION_RESOURCE. The constructor creates both empty, so callers can add
 * entries without allocating the lists first.
 */
using System.Collections.Generic;

namespace HL7Parser.Data {
    public class SQR_S25_RESOURCES {
        private string _ID;
        private string _codiceProposta;
        /// <summary>
        /// SortedList keeps entries ordered by key using the default string comparer. Add rejects a
        /// duplicate key, while assigning through the indexer replaces the existing entry.
        /// </summary>
        private SortedList<string, SQR_S25_SERVICE> _SERVICES;
        private SortedList<string, SQR_S25_LOCATION_RESOURCE> _LOCATIONS;

        public string ID {
            get {
                return _ID;
            }
            set {
                _ID = value;
            }
        }

        public string codiceProposta {
            get {
                return _codiceProposta;
            }
            set {
                _codiceProposta = value;
            }
        }

        public SortedList<string, SQR_S25_SERVICE> SERVICES {
            get {
                return _SERVICES;
            }
            // Assigning here replaces the list the constructor created. Null is accepted, after
            // which SERVICES reads null.
            set {
                _SERVICES = value;
            }
        }

        public SortedList<string, SQR_S25_LOCATION_RESOURCE> LOCATIONS {
            get {
                return _LOCATIONS;
            }
            set {
                _LOCATIONS = value;
            }
        }

        public SQR_S25_RESOURCES() {
            _ID = null;
            _codiceProposta = null;

            _SERVICES = new SortedList<string, SQR_S25_SERVICE>();
            _LOCATIONS = new SortedList<string, SQR_S25_LOCATION_RESOURCE>();
        }
    }
}
