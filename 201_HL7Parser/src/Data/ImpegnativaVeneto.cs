/*
 * Holds a flat set of text values as one mutable object. Every member is a string field exposed
 * through a property whose getter returns the field and whose setter stores the incoming value
 * unchanged. There is no constructor, validation, parsing or cross-field logic, so an instance
 * starts with every value null and stays that way until a caller assigns it. Whatever fills the
 * object decides the content and format of each value. Whatever reads it must cope with null,
 * empty or malformed text.
 */
namespace HL7Parser.Data {
	/// <summary>
	/// A reference type with public setters, so any code holding the same instance sees every
	/// change made through it. Copying the values into another object means assigning each property
	/// separately.
	/// </summary>
	public class ImpegnativaVeneto {

        /// <summary>
        /// These backing fields carry no initializers, so C# gives each string field the default
        /// null. That null is what a reader gets for anything never assigned.
        /// </summary>
        private string _pinCode;
        private string _cfMedico1;
        private string _cfMedico2;
        private string _codRegione;
        private string _codASLAo;
        private string _codStruttura;
        private string _codSpecializzazione;
        private string _testata1;
        private string _testata2;
        private string _nre;
        private string _tipoRic;
        private string _codiceAss;
        private string _cognNome;
        private string _indirizzo;
        private string _oscuramDati;
        private string _numTessSasn;
        private string _socNavigaz;
        private string _tipoPrescrizione;
        private string _ricettaInterna;
        private string _codEsenzione;
        private string _nonEsente;
        private string _reddito;
        private string _codDiagnosi;
        private string _descrizioneDiagnosi;
        private string _dataCompilazione;
        private string _tipoVisita;
        private string _dispReg;
        private string _provAssistito;
        private string _aslAssistito;
        private string _indicazionePrescr;
        private string _altro;
        private string _classePriorita;
        private string _statoEstero;
        private string _istituzCompetente;
        private string _numIdentPers;
        private string _numIdentTess;
        private string _dataNascitaEstero;
        private string _dataScadTessera;

        /// <summary>
        /// Every property below follows the same pattern, with no trimming, length check or null
        /// guard. Null and empty string are both stored as given and read back the same.
        /// </summary>
        public string pinCode {
            get {
                return _pinCode;
            }
            set {
                _pinCode = value;
            }
        }

        /// <summary>
        /// cfMedico1 and cfMedico2 are separate slots with no link between them. Setting one leaves
        /// the other untouched, and nothing here orders or compares them.
        /// </summary>
        public string cfMedico1 {
            get {
                return _cfMedico1;
            }
            set {
                _cfMedico1 = value;
            }
        }

        public string cfMedico2 {
            get {
                return _cfMedico2;
            }
            set {
                _cfMedico2 = value;
            }
        }

        public string codRegione {
            get {
                return _codRegione;
            }
            set {
                _codRegione = value;
            }
        }

        public string codASLAo {
            get {
                return _codASLAo;
            }
            set {
                _codASLAo = value;
            }
        }

        public string codStruttura {
            get {
                return _codStruttura;
            }
            set {
                _codStruttura = value;
            }
        }

        public string codSpecializzazione {
            get {
                return _codSpecializzazione;
            }
            set {
                _codSpecializzazione = value;
            }
        }

        /// <summary>
        /// testata1 and testata2 are likewise two independent strings. No code here joins or splits
        /// them, so how any text is divided between the two is up to the caller.
        /// </summary>
        public string testata1 {
            get {
                return _testata1;
            }
            set {
                _testata1 = value;
            }
        }

        public string testata2 {
            get {
                return _testata2;
            }
            set {
                _testata2 = value;
            }
        }

        /// <summary>
        /// nre is held as plain text with no format, length or checksum rule applied, so a caller
        /// gets back exactly the characters it stored.
        /// </summary>
        public string nre {
            get {
                return _nre;
            }
            set {
                _nre = value;
            }
        }

        public string tipoRic {
            get {
                return _tipoRic;
            }
            set {
                _tipoRic = value;
            }
        }

        public string codiceAss {
            get {
                return _codiceAss;
            }
            set {
                _codiceAss = value;
            }
        }

        public string cognNome {
            get {
                return _cognNome;
            }
            set {
                _cognNome = value;
            }
        }

        public string indirizzo {
            get {
                return _indirizzo;
            }
            set {
                _indirizzo = value;
            }
        }

        /// <summary>
        /// oscuramDati is a string rather than a bool, so whatever it signals is just the text the
        /// writer chose. Readers must compare that text themselves.
        /// </summary>
        public string oscuramDati {
            get {
                return _oscuramDati;
            }
            set {
                _oscuramDati = value;
            }
        }

        public string numTessSasn {
            get {
                return _numTessSasn;
            }
            set {
                _numTessSasn = value;
            }
        }

        public string socNavigaz {
            get {
                return _socNavigaz;
            }
            set {
                _socNavigaz = value;
            }
        }

        public string tipoPrescrizione {
            get {
                return _tipoPrescrizione;
            }
            set {
                _tipoPrescrizione = value;
            }
        }

        public string ricettaInterna {
            get {
                return _ricettaInterna;
            }
            set {
                _ricettaInterna = value;
            }
        }

        /// <summary>
        /// codEsenzione, nonEsente and reddito are stored independently. The class does not check
        /// that they agree with each other, so keeping them consistent rests with whoever sets
        /// them.
        /// </summary>
        public string codEsenzione {
            get {
                return _codEsenzione;
            }
            set {
                _codEsenzione = value;
            }
        }

        public string nonEsente {
            get {
                return _nonEsente;
            }
            set {
                _nonEsente = value;
            }
        }

        public string reddito {
            get {
                return _reddito;
            }
            set {
                _reddito = value;
            }
        }

        public string codDiagnosi {
            get {
                return _codDiagnosi;
            }
            set {
                _codDiagnosi = value;
            }
        }

        public string descrizioneDiagnosi {
            get {
                return _descrizioneDiagnosi;
            }
            set {
                _descrizioneDiagnosi = value;
            }
        }

        /// <summary>
        /// dataCompilazione is kept as text, not as a DateTime. No parsing happens here, so any
        /// conversion, and any failure of it, happens in the code that reads the value.
        /// </summary>
        public string dataCompilazione {
            get {
                return _dataCompilazione;
            }
            set {
                _dataCompilazione = value;
            }
        }

        public string tipoVisita {
            get {
                return _tipoVisita;
            }
            set {
                _tipoVisita = value;
            }
        }

        public string dispReg {
            get {
                return _dispReg;
            }
            set {
                _dispReg = value;
            }
        }

        public string provAssistito {
            get {
                return _provAssistito;
            }
            set {
                _provAssistito = value;
            }
        }

        public string aslAssistito {
            get {
                return _aslAssistito;
            }
            set {
                _aslAssistito = value;
            }
        }

        public string indicazionePrescr {
            get {
                return _indicazionePrescr;
            }
            set {
                _indicazionePrescr = value;
            }
        }

        public string altro {
            get {
                return _altro;
            }
            set {
                _altro = value;
            }
        }

        /// <summary>
        /// classePriorita holds free text. No set of allowed values is enforced, so any string,
        /// including null, is accepted.
        /// </summary>
        public string classePriorita {
            get {
                return _classePriorita;
            }
            set {
                _classePriorita = value;
            }
        }

        /// <summary>
        /// The members from statoEstero down to dataScadTessera are ordinary strings like the rest,
        /// and none of them is required. A reader cannot tell from the object alone which group of
        /// values a caller filled in.
        /// </summary>
        public string statoEstero {
            get {
                return _statoEstero;
            }
            set {
                _statoEstero = value;
            }
        }

        public string istituzCompetente {
            get {
                return _istituzCompetente;
            }
            set {
                _istituzCompetente = value;
            }
        }

        public string numIdentPers {
            get {
                return _numIdentPers;
            }
            set {
                _numIdentPers = value;
            }
        }

        public string numIdentTess {
            get {
                return _numIdentTess;
            }
            set {
                _numIdentTess = value;
            }
        }

        /// <summary>
        /// dataNascitaEstero and dataScadTessera, like dataCompilazione, are text with no date
        /// conversion. Comparing or sorting them as strings therefore follows character order, not
        /// calendar order.
        /// </summary>
        public string dataNascitaEstero {
            get {
                return _dataNascitaEstero;
            }
            set {
                _dataNascitaEstero = value;
            }
        }

        public string dataScadTessera {
            get {
                return _dataScadTessera;
            }
            set {
                _dataScadTessera = value;
            }
        }

    }

}
