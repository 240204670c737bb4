/*
 * Groups seven string values behind get/set properties, plus one auto-property,
 * RiferimentoTelefonico. The class does nothing beyond storing and returning what callers assign.
 */
namespace HL7Parser.Data {
    public class SQR_S25_HEADER {
        private string _IdPlacerAppointment;
        private string _IdFillerAppointment;
        private string _Nre;
        private string _AssigningAuthority;
        private string _ReceivingFacility;
        private string _DisponibilitaCodice;
        private string _DisponibilitaDescrizione;

        public string IdPlacerAppointment {
            get {
                return _IdPlacerAppointment;
            }
            set {
                _IdPlacerAppointment = value;
            }
        }

        public string IdFillerAppointment {
            get {
                return _IdFillerAppointment;
            }
            set {
                _IdFillerAppointment = value;
            }
        }

        public string Nre {
            get {
                return _Nre;
            }
            set {
                _Nre = value;
            }
        }

        public string AssigningAuthority {
            get {
                return _AssigningAuthority;
            }
            set {
                _AssigningAuthority = value;
            }
        }

        public string DisponibilitaCodice {
            get {
                return _DisponibilitaCodice;
            }
            set {
                _DisponibilitaCodice = value;
            }
        }

        public string ReceivingFacility {
            get {
                return _ReceivingFacility;
            }
            set {
                _ReceivingFacility = value;
            }
        }

        public string DisponibilitaDescrizione {
            get {
                return _DisponibilitaDescrizione;
            }
            set {
                _DisponibilitaDescrizione = value;
            }
        }

        /// <summary>
        /// Sets each backing field to null explicitly, which matches the C# default. A new instance
        /// therefore reads null for every property until assigned. A field added later must also be
        /// listed here if the same explicit reset is wanted.
        /// </summary>
        public SQR_S25_HEADER() {
            _IdPlacerAppointment = null;
            _IdFillerAppointment = null;
            _Nre = null;
            _AssigningAuthority = null;
            _DisponibilitaDescrizione = null;
            _DisponibilitaCodice = null;
            _ReceivingFacility = null;
        }

        /// <summary>
        /// Declared as an auto-property, so the constructor above does not name it. It still starts
        /// as null, the same as the fields the constructor resets.
        /// </summary>
        public string RiferimentoTelefonico { get; set; }
    }
}
