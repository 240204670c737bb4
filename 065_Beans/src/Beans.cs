using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data.Odbc;

namespace Beans
{
	/// <summary>
	/// Una prescrizione
	/// </summary>
	public class Prescription
	{
		/// <summary>
		/// Id della tabella prescriptions
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// NRE - Nuovo numero di ricetta
		/// </summary>
		public string PrescriptionId { get; set; }

		/// <summary>
		/// Id del paziente (lo stesso di TESSERA_SANITARIA)
		/// </summary>
		public string PatientId { get; set; }

		/// <summary>
		/// - DEMATERIALIZED_RECEIPT_PRESCRIPTION
		/// - PRIVATE_RECEIPT_PRESCRIPTION
		/// - MANUAL_RECEIPT_PRESCRIPTION
		/// </summary>
		public string Tipo { get; set; }

		/// <summary>
		/// Data di accoglienza
		/// </summary>
		public string Data { get; set; }

		/// <summary>
		/// Lo stato di sincronizzazione della ricetta
		/// Se SYNCHRONIZATION viene riprocessata e passa da sync nr server a sync nr locale
		/// Se SYNCHRONIZATION_PROCESSED_WITH_ERRORS resta sempre sync nr server (perchè altrimenti non viene capita dalle query)
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Il codice errore tornato dal server in caso di problemi durante la sincronizzazione della ricetta
		/// </summary>
		public string ErrorCode { get; set; }

		/// <summary>
		/// Nome del farmaco principale
		/// </summary>
		public string Descrizione { get; set; }

		/// <summary>
		/// Quantità della confezione principale
		/// </summary>
		public string Quantita { get; set; }

		/// <summary>
		/// Eventuali note
		/// </summary>
		public string Nota { get; set; }

		/// <summary>
		/// L'esenzione relativa alla prescrizione
		/// </summary>
		public string Esenzione { get; set; }

		/// <summary>
		/// Cognome del paziente
		/// </summary>
		public string Cognome { get; set; }

		/// <summary>
		/// Nome del paziente
		/// </summary>
		public string Nome { get; set; }

		/// <summary>
		/// Codice fiscale del paziente
		/// </summary>
		public string CodiceFiscale { get; set; }

		/// <summary>
		/// Email del paziente
		/// </summary>
		public string Email { get; set; }

		/// <summary>
		/// Indirizzo del paziente
		/// </summary>
		public string Indirizzo { get; set; }

		/// <summary>
		/// Comune del paziente
		/// </summary>
		public string Comune { get; set; }

		/// <summary>
		/// Cap del paziente
		/// </summary>
		public string Cap { get; set; }

		/// <summary>
		/// Provincia del paziente
		/// </summary>
		public string Provincia { get; set; }

		/// <summary>
		/// Telefono del paziente
		/// </summary>
		public string Telefono { get; set; }

		/// <summary>
		/// Cellulare del paziente
		/// </summary>
		public string Cellulare { get; set; }

		/// <summary>
		/// Info relative alla prescrizione espresse sotto forma di stringa JSON
		/// La formattazione JSON è la seguente:
		/// {
		///  "regime_assistito": { "id": "ZZZZZ", "description": "stringa" },
		///  "unita_misura": "stringa",
		///  "tipo_classificazione": "stringa",
		///  "unita_blister": "stringa",
		///  "descrizione_alternativa": "stringa",
		///  "prezzo_pubblico": value,
		///  "stupefacente": true/false,
		///  "prescrivibilita": "stringa",
		///  "nota": [ "stringa", "stringa" ],
		///  "commercio": "stringa",
		///  "altro_codice": [ "[tipo] codice", "[tipo] codice" ],
		///  "target_terapeutico": [ "codice", "codice" ],
		///  "codice_ma": "stringa"
		/// }
		/// </summary>
		public string Info { get; set; }

		/// <summary>
		/// Indica se la prescrizione è stata cancellata
		/// 0 = no
		/// 1 = sì
		/// </summary>
		public string IsDelete { get; set; }

		/// <summary>
		/// Versione del dataset utilizzata nel momento della creazione di questa prescrizione
		/// </summary>
		public string dataset_version { get; set; }
	}


	public class PromemeoriaMailToken
	{
		/// <summary>
		/// This class only holds the stream reference and has no Dispose, so whoever creates the
		/// stream is responsible for closing it.
		/// </summary>
		public MemoryStream PromemmoriaStream { get; set; }
		public string Entry { get; set; }
	}


    /// <summary>
    /// Un'esenzione di un paziente
    /// </summary>
	public class Esenzione : EsenzioneBase
	{
		/// <summary>
        /// OBSOLETO: Usare IdPazienteMw
        /// </summary>
        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
            // With no patient id set this returns an empty string rather than null, so setting
            // null or "" and reading back gives "".
            get
            {
                if (_idPazienteMw == null)
                {
                    return string.Empty;
                }
                return _idPazienteMw.IdStr;
            }
            set
            {
                // Null and empty both clear the id, so IdPazienteMw becomes null as well; the two
                // properties share the same field.
                if (string.IsNullOrEmpty(value))
                {
                    _idPazienteMw = null;
                }
                else
                {
                    _idPazienteMw = new IdMwPatient(value);
                }
            }
        }

        /// <summary>
        /// Backing field for both IdPaziente and IdPazienteMw; null means no patient id has been
        /// set.
        /// </summary>
        private Interface.IIdMw _idPazienteMw;

        /// <summary>
        /// Id del paziente dell'esenzione (prende TESSERA_SANITARIA se non specificato)
        /// </summary>
        public Interface.IIdMw IdPazienteMw
        {
            get
            {
                return _idPazienteMw;
            }
            set {
                // Setting this also changes what the obsolete IdPaziente returns.
                _idPazienteMw = value;
            }
        }

		/// <summary>
		/// Identificativo dell'esenzione
		/// </summary>
		public string Id { 
			get { return _id; }
			set { this._id = value; }
		}
		string _id;

		/// <summary>
		/// Data di rilascio
		/// </summary>
		public DateTime? DataRilascio{
			get { return _datarilascio; }
			set { this._datarilascio = value; }
		}
		DateTime? _datarilascio;

		/// <summary>
		/// Data di scadenza
		/// </summary>
		public DateTime? DataScadenza{
			get { return _datascadenza; }
			set { this._datascadenza = value; }
		}
		DateTime? _datascadenza;

		/// <summary>
		/// Data apertura
		/// </summary>
		public DateTime? DataApertura {
			get { return _dataApertura; }
			set { _dataApertura = value; }
		}
		private DateTime? _dataApertura;

		/// <summary>
		/// Id medico che ha scritto l'esenzione
		/// </summary>
		public Interface.IIdMw IdMedico {
			get { return _idMedico; }
			set { _idMedico = value; }
		}
		private Interface.IIdMw _idMedico;
		
		/// <summary>
		/// Data e ora di aggiornamento del certificato
		/// </summary>
		public DateTime? DataAggiornamentoCertificato {
			get { return _dataAggiornamentoCertificato; }
			set { _dataAggiornamentoCertificato = value; }
		}
		private DateTime? _dataAggiornamentoCertificato;
		
		/// <summary>
		/// Codice esterno circoscritto al paziente
		/// </summary>
		public string CodiceEsterno
		{
			get
			{
				return _codiceEsterno;
			}
			set
			{
				_codiceEsterno = value;
			}
		}
		/// <summary>
		/// CodiceEsterno starts as an empty string, unlike IdProblema and Id, which start as null.
		/// </summary>
		private string _codiceEsterno = string.Empty;

		/// <summary>
		/// Id del problema
		/// </summary>
		public string IdProblema {
			get { return _idProblema; }
			set { _idProblema = value; }
		}
		private string _idProblema;

		/// <summary>
		/// Se true, significa che l'esenzione è stata eliminata logicamente
		/// </summary>
		public bool Disattivata {
			get { return _disattivata; }
			set { _disattivata = value; }
		}
		/// <summary>
		/// A deactivated exemption is only flagged here, not removed, so code listing exemptions
		/// has to check this flag itself.
		/// </summary>
		private bool _disattivata;

		/// <summary>
		/// Carica i campi dell'esenzione utilizzando un array di chiavi ed un array di valori
		/// </summary>
		/// <param name="keys">Array contenente tutte le chiavi</param>
		/// <param name="values">Array contenente tutti i valori</param>
		public void Load(string[] keys, string[] values)
		{
			for (int i = 0; i < keys.Length; i++)
			{
				// Keys and values are paired by index, so values must have at least as many
				// entries as keys or an IndexOutOfRangeException is thrown; extra values are
				// ignored. A key repeated later in the array overwrites the earlier one.
				SetValuey(keys[i], values[i]);
			}
		}

		/// <summary>
		/// Carica i campi dell'oggetto esenzione attraverso una chiave key_name
		/// </summary>
		/// <param name="key_name">Nome della chiave</param>
		/// <param name="value">Valore della chiave</param>
		public void SetValuey(string key_name, string value)
		{
			// Key names not listed here are ignored, so the fields they would fill keep their
			// previous values.
			switch (key_name)
			{
				case "codice_nazionale_esenzione":
					Codice = value;
					break;

				case "nome_esenzione":
					Nome = value;
					break;

				case "data_scadenza":
					// A value that is empty or does not parse is stored as null, so
					// DataScadenza.HasValue is false afterwards.
					DateTime dateScad;
					// TryParse uses the current culture, so the same text can give different
					// dates, or fail, on machines with different regional settings.
					this._datascadenza = DateTime.TryParse(value, out dateScad) ? dateScad : (DateTime?)null;
					break;

				case "data_rilascio":
					// As for data_scadenza, a value that does not parse is stored as null.
					DateTime dateRila;
					this._datarilascio = DateTime.TryParse(value, out dateRila) ? dateRila : (DateTime?)null;
					break;
			}
		}

		/// <summary>
		/// Recupera il valore a partire da una Chiave
		/// </summary>
		/// <param name="key_name">Nome della chiave</param>
		/// <returns>Il valore associato alla chiave</returns>
		public string ValueFromKey(string key_name)
		{
			// An unknown key gives back an empty string, not null.
			string val = string.Empty;
			switch (key_name)
			{
				case "codice_nazionale_esenzione":
					val = this.Codice;
					break;

				case "nome_esenzione":
					val = this.Nome;
					break;

				case "data_rilascio":
					// "[N/A]" appears when the date is null, including a date loaded from text that
					// did not parse.
					val = (!this.DataRilascio.HasValue ? "[N/A]" : this.DataRilascio.Value.ToString("yyyy-MM-dd"));
					break;

				case "data_scadenza":
					val = (!this.DataScadenza.HasValue ? "[N/A]" : this.DataScadenza.Value.ToString("yyyy-MM-dd"));
					break;
			}
			return val;
		}
	}

	public class ErroreEsito
	{
		private string codice;

		public string Codice
		{
			get { return this.codice; }
			set { this.codice = value; }
		}

		private string descrizione;

		public string Descrizione
		{
			get { return this.descrizione; }
			set { this.descrizione = value; }
		}
	}

	public class EsitoRicetta
	{
		private string ricetta;

		public string Ricetta
		{
			get { return this.ricetta; }
			set { this.ricetta = value; }
		}

		private DateTime dataaccoglienza;

		/// <summary>
		/// DataAccoglienza is not nullable, so an unset acceptance date reads as DateTime.MinValue.
		/// </summary>
		public DateTime DataAccoglienza
		{
			get { return this.dataaccoglienza; }
			set { this.dataaccoglienza = value; }
		}

		private string protocollosac;

		public string ProtocolloSac
		{
			get { return this.protocollosac; }
			set { this.protocollosac = value; }
		}

		/// <summary>
		/// Errori starts as an empty list, so a result with no errors has Count 0; the setter can
		/// still replace it with null.
		/// </summary>
		private List<ErroreEsito> errori = new List<ErroreEsito>();

		public List<ErroreEsito> Errori
		{
			get { return this.errori; }
			set { this.errori = value; }
		}
	}

	public class EventToken
	{
		private string _service = string.Empty;
		private string _function = string.Empty;
		private string _action = string.Empty;
		private bool isValid { get; set; }

		public string service { get { return _service; } }
		public string function { get { return _function; } }
		public string action { get { return _action; } }

		public EventToken(string TAG)
		{
			// A null TAG throws inside the try and is swallowed, so the object is still built with
			// empty service, function and action.
			try
			{

				// The tag must have exactly three parts separated by '|', e.g. "a|b|c" gives
				// service "a", function "b" and action "c". Any other count leaves all three as
				// empty strings.
				string[] token_str = TAG.Split(new char[] { '|' });

				if (token_str.Length != 3)
				{
					return;
				}
				this._service = token_str[0];
				this._function = token_str[1];
				this._action = token_str[2];
				// isValid is private and nothing here reads it, so callers can only tell a bad tag
				// by the empty fields.
				this.isValid = true;
			}
			catch { }

		}
	}

	public class ATCcode{

		private string _codice_atc = string.Empty;
		public string CodiceAtc{
			get { return _codice_atc; }
			set { this._codice_atc = value; }
		}

		private string _descrizione = string.Empty;
		public string Descrizione{
			get { return _descrizione; }
			set { this._descrizione = value; }
		}		
	}

	public class PrincipioAttivo {

		private string _codice_pa = string.Empty;
		public string CodicePrincipioAttivo{
			get { return _codice_pa; }
			set { this._codice_pa = value; }
		}

		private string _descrizione = string.Empty;
		public string Descrizione{
			get { return _descrizione; }
			set { this._descrizione = value; }
		}
	
	}

	public class Monografia {

		private string _id = string.Empty;
		public string Id{
			get { return _id; }
			set { this._id = value; }
		}
		private string _testo = string.Empty;
		public string Testo{
			get { return _testo; }
			set { this._testo = value; }
		}
		/// <summary>
		/// Not nullable: a monograph with no update date reads as DateTime.MinValue.
		/// </summary>
		private DateTime _dataAggiornamento;
		public DateTime DataAggiornamento{
			get { return _dataAggiornamento; }
			set { this._dataAggiornamento = value; }
		}
	}

	public class NotaSSN {

		private string _id = string.Empty;
		public string Id{
			get { return _id; }
			set { this._id = value; }
		}

		private string _nota = string.Empty;
		public string Nota{
			get { return _nota; }
			set { this._nota = value; }
		}

		private bool _conferma;
		public bool Conferma{
			get { return _conferma; }
			set { this._conferma = value; }
		}

		private bool _attivo;
		public bool Attivo{
			get { return _attivo; }
			set { this._attivo = value; }
		}

		private string _descrizione = string.Empty;
		public string Descrizione{
			get { return _descrizione; }
			set { this._descrizione = value; }
		}

		private string _legge = string.Empty;
		public string Legge{
			get { return _legge; }
			set { this._legge = value; }
		}

		private bool _onRegistroUsl;
		public bool OnRegistroUsl{
			get { return _onRegistroUsl; }
			set { this._onRegistroUsl = value; }
		}

		/// <summary>
		/// Not nullable: a note with no update date reads as DateTime.MinValue, while
		/// Prescrivibilita and RegimeSSN use nullable dates.
		/// </summary>
		private DateTime _dataAggiornamento;
		public DateTime DataAggiornamento{
			get { return _dataAggiornamento; }
			set { this._dataAggiornamento = value; }
		}

		private string _dettaglio_conferma = string.Empty;
		public string DettaglioConferma{
			get { return _dettaglio_conferma; }
			set { this._dettaglio_conferma = value; }
		}
	}

	public class Prescrivibilita {

		private string _id = string.Empty;
		public string Id{
			get { return _id; }
			set { this._id = value; }
		}

		private string _descrizione = string.Empty;
		public string Descrizione{
			get { return _descrizione; }
			set { this._descrizione = value; }
		}
	
		private bool _attivo;
		public bool Attivo{
			get { return _attivo; }
			set { this._attivo = value; }
		}
	
		private string _fotocopie = string.Empty;
		public string Fotocopie{
			get { return _fotocopie; }
			set { this._fotocopie = value; }
		}

		/// <summary>
		/// Defaults to 0 when no limit is loaded.
		/// </summary>
		private int _maxPezzi;
		public int MaxPezzi{
			get { return _maxPezzi; }
			set { this._maxPezzi = value; }
		}

		private bool _multiprescrivibile;
		public bool Multiprescrivibile{
			get { return _multiprescrivibile; }
			set { this._multiprescrivibile = value; }
		}

		private DateTime? _dataAggiornamento;
		public DateTime? DataAggiornamento{
			get { return _dataAggiornamento; }
			set { this._dataAggiornamento = value; }
		}

		private string _dettaglio = string.Empty;
		public string Dettaglio{
			get { return _dettaglio; }
			set { this._dettaglio = value; }
		}

	}

	public class RegimeSSN {

		private string _id = string.Empty;
		public string Id{
			get { return _id; }
			set { this._id = value; }
		}
	
		private string _descrizione = string.Empty;
		public string Descrizione{
			get { return _descrizione; }
			set { this._descrizione = value; }
		}
	
		/// <summary>
		/// Attivo and Concedibile are nullable, so null, true and false are three distinct states
		/// here.
		/// </summary>
		private bool? _attivo;
		public bool? Attivo{
			get { return _attivo; }
			set { this._attivo = value; }
		}
	
		private bool? _concedibile;
		public bool? Concedibile{
			get { return _concedibile; }
			set { this._concedibile = value; }
		}

		/// <summary>
		/// Defaults to 0 when no percentage is loaded.
		/// </summary>
		private int _percentualeTicket;
		public int PercentualeTicket{
			get { return _percentualeTicket; }
			set { this._percentualeTicket = value; }
		}

		private string _siglaRegime = string.Empty;
		public string SiglaRegime{
			get { return _siglaRegime; }
			set { this._siglaRegime = value; }
		}

		private DateTime? _dataAggiornamento;
		public DateTime? DataAggiornamento{
			get { return _dataAggiornamento; }
			set { this._dataAggiornamento = value; }
		}

	}




	public class FarmacoBase : Interface.IFarmacoBase{

	 	/// <summary>
		/// Codice Minsan
		/// </summary>
		public string CodiceMinsan{
			get { return _codice_minsan ; }
			set { _codice_minsan = value ; }
		}


		/// <summary>
		/// Nome del prodotto
		/// </summary>
		public string Nome{
			get { return _nome ; }
			set { _nome = value ; }
		}
	
		/// <summary>
		/// Prezzo
		/// </summary>
		public string Prezzo{
			get { return _euro ; }
			set { _euro = value ; }
		}

		/// <summary>
		/// Codice atc
		/// </summary>
		public ATCcode ATC{
			get { return _atc ; }
			set { _atc = value ; }
		}

		public PrincipioAttivo Principio_Attivo{
			get { return _codice_pa; }
			set { _codice_pa = value; }
		}

		// attributi privati relativi ai campi stessi

		private string _codice_minsan = string.Empty;
		
		private string _nome = string.Empty;
		
		private string _euro = string.Empty;

		/// <summary>
		/// The nested ATC and active-ingredient objects are created up front, so ATC.CodiceAtc and
		/// Principio_Attivo.Descrizione can be read or set on a new instance without a null check;
		/// assigning null through the setters removes that guarantee.
		/// </summary>
		private ATCcode _atc = new ATCcode();

		private PrincipioAttivo _codice_pa = new PrincipioAttivo();

	}

	public class Farmaco : FarmacoBase {

		/// <summary>
		/// Descrizione alternativa
		/// </summary>
		public string Descrizione_Alternativa{
			get { return _descrizione_alternativa ; }
			set { _descrizione_alternativa = value ; }
		}

		/// <summary>
		/// Codice ditta
		/// </summary>
		public string CodiceDitta{
			get { return _codiceDitta ; }
			set { _codiceDitta = value ; }
		}
		
		/// <summary>
		/// Ditta
		/// </summary>
		public string Ditta{
			get { return _ditta ; }
			set { _ditta = value ; }
		}

		/// <summary>
		/// Gruppo
		/// </summary>
		public string Gruppo{
			get { return _gruppo ; }
			set { _gruppo = value ; }
		}

		public string CodiceTipoProdotto{
			get { return _codice_tipo_prodotto; }
			set { _codice_tipo_prodotto = value; }
		}

		public string TipoProdotto{
			get { return _tipo_prodotto; }
			set { _tipo_prodotto = value; }
		}
		
		public Monografia TestoMonografia{
			get { return _monografia; }
			set { _monografia = value; }
		}
		
		public string Iva{
			get { return _iva; }
			set { _iva = value; }
		}

		/// <summary>
		/// Codice forma farmaceutica ridotta
		/// </summary>
		public string CodiceFormaFarmaceuticaRidotta{
			get { return _codice_forma_farmaceutica_ridotta ; }
			set { _codice_forma_farmaceutica_ridotta = value ; }
		}

		/// <summary>
		/// Forma farmaceutica ridotta
		/// </summary>
		public string FormaFarmaceuticaRidotta{
			get { return _forma_farmaceutica_ridotta ; }
			set { _forma_farmaceutica_ridotta = value ; }
		}

		/// <summary>
		/// Codice forma farmaceutica estesa
		/// </summary>
		public string CodiceFormaFarmaceutica{
			get { return _codice_forma_farmaceutica ; }
			set { _codice_forma_farmaceutica = value ; }
		}

		/// <summary>
		/// Forma farmaceutica estesa
		/// </summary>
		public string FormaFarmaceutica{
			get { return _forma_farmaceutica ; }
			set { _forma_farmaceutica = value ; }
		}

		/// <summary>
		/// Unità di misura
		/// </summary>
		public string UnitaDiMisura{
			get { return _unitaDiMisura ; }
			set { _unitaDiMisura = value ; }
		}

		/// <summary>
		/// Contenitore
		/// </summary>
		public string Contenitore{
			get { return _contenitore ; }
			set { _contenitore = value ; }
		}

		/// <summary>
		/// Temperatura di conservazione
		/// </summary>
		public string Temperatura{
			get { return _temperatura ; }
			set { _temperatura = value ; }
		}

		/// <summary>
		/// Composizione
		/// </summary>
		public string Composizione{
			get { return _composizione ; }
			set { _composizione = value ; }
		}

		/// <summary>
		/// Caratteristica del farmaco
		/// </summary>
		public string Caratteristica{
			get { return _caratteristica ; }
			set { _caratteristica = value ; }
		}

		public string CodiceParticolarita{
			get { return _codiceParticolarita; }
			set { _codiceParticolarita = value ; }
		}

		public string Particolarita{
			get { return _particolarita; }
			set { _particolarita = value ; }
		}

		public string DettaglioParticolarita{
			get { return _dettaglio_particolarita; }
			set { _dettaglio_particolarita = value ; }
		}

		/// <summary>
		/// Codice tipo di ricetta
		/// </summary>
		public string CodiceTipoRicetta{
			get { return _codiceTipoRicetta ; }
			set { _codiceTipoRicetta = value ; }
		}

		/// <summary>
		/// Tipo di ricetta
		/// </summary>
		public string TipoRicetta{
			get { return _tipoRicetta ; }
			set { _tipoRicetta = value ; }
		}

		/// <summary>
		/// Codice stupefacente
		/// </summary>
		public string CodiceStupefacente{
			get { return _codiceStupefacente ; }
			set { _codiceStupefacente = value ; }
		}

		/// <summary>
		/// Data inizio commercio
		/// </summary>
		public DateTime? DataInizioCommercio{
			get { return _dataInizioCommercio ; }
			set { _dataInizioCommercio = value ; }
		}

		/// <summary>
		/// Data fine commercio
		/// </summary>
		public DateTime? DataFineCommercio{
			get { return _dataFineCommercio ; }
			set { _dataFineCommercio = value ; }
		}

		/// <summary>
		/// Data prima registrazione
		/// </summary>
		public DateTime? DataPrimaRegistrazione{
			get { return _dataPrimaRegistrazione; }
			set { _dataPrimaRegistrazione = value ; }
		}

		/// <summary>
		/// Euro farmaco generico
		/// </summary>
		public string EuroFarmacoGenerico{
			get { return _euroFarmacoGenerico; }
			set { _euroFarmacoGenerico = value; }
		}

		public NotaSSN NotaSsn{
			get { return _notaSsn; }
			set { _notaSsn = value; }
		}
		
		public string Classe{
			get { return _classe; }
			set { _classe = value; }
		}

		public Prescrivibilita Prescrivibile{
			get { return _prescrivibile; }
			set { _prescrivibile = value; }
		}
		
		public RegimeSSN RegimeSsn{
			get { return _regimeSsn; }
			set { _regimeSsn = value; }
		}

		public string Commercio{
			get { return _commercio; }
			set { _commercio = value; }
		}
		

		// attributi privati

		private string _descrizione_alternativa = string.Empty;
		
		private string _codiceDitta = string.Empty;
		private string _ditta = string.Empty;
		private string _gruppo = string.Empty;
		private string _codice_tipo_prodotto = string.Empty;
		private string _tipo_prodotto = string.Empty;
		/// <summary>
		/// Monograph, SSN note, prescribability and regime objects are likewise created with the
		/// instance, so their fields start at empty strings, false, zero or null rather than the
		/// objects being null.
		/// </summary>
		private Monografia _monografia = new Monografia();
		private string _iva = string.Empty;
		private string _codice_forma_farmaceutica_ridotta = string.Empty;

		private string _forma_farmaceutica_ridotta = string.Empty;
		
		private string _codice_forma_farmaceutica = string.Empty;
		
		private string _forma_farmaceutica = string.Empty;
		
		private string _unitaDiMisura = string.Empty;
		
		private string _contenitore = string.Empty;
		
		private string _temperatura = string.Empty;
		
		private string _composizione = string.Empty;
		
		private string _caratteristica = string.Empty;
		
		private string _codiceParticolarita = string.Empty;
		
		private string _particolarita = string.Empty;
		
		private string _dettaglio_particolarita = string.Empty;
		
		private string _codiceTipoRicetta = string.Empty;
		
		private string _tipoRicetta = string.Empty;
		
		private string _codiceStupefacente = string.Empty;
		
		/// <summary>
		/// A new Farmaco starts with a fixed start-of-sale date instead of null, so
		/// DataInizioCommercio.HasValue is true even when no date was loaded; the end-of-sale and
		/// first-registration dates start as null.
		/// </summary>
		private DateTime? _dataInizioCommercio = new DateTime(1950,1,1);

		private DateTime? _dataFineCommercio;

		private DateTime? _dataPrimaRegistrazione;

		private string _euroFarmacoGenerico = string.Empty;

		private NotaSSN _notaSsn = new NotaSSN();
		
		private string _classe = string.Empty;

		private Prescrivibilita _prescrivibile = new Prescrivibilita();

		private RegimeSSN _regimeSsn = new RegimeSSN();
		
		private string _commercio = string.Empty;

	}



	public class Figura {


		private IdMwUser _codiceUtente;
		public IdMwUser CodiceUtente{
			get { return _codiceUtente; }
			set { _codiceUtente = value; }
		}

		private IdMwUser _codiceMedico;
		public IdMwUser CodiceMedico{
			get { return _codiceMedico; }
			set { _codiceMedico = value; }
		}


		private Eu.Teltaza.MilleCommons.Beans.TipoUtente _tipoUtente;
		public Eu.Teltaza.MilleCommons.Beans.TipoUtente TipoUtente{
			get { return _tipoUtente; }
			set { _tipoUtente = value; }
		}


		/// <summary>
		/// Both timestamps are nullable and start as null.
		/// </summary>
		private DateTime? _dataUpd;
		public DateTime? DataUpd{
			get { return _dataUpd; }
			set { _dataUpd = value; }
		}

		private DateTime? _timeLast;
		public DateTime? TimeLast{
			get { return _timeLast; }
			set { _timeLast = value; }
		}

		/// <summary>
		/// The printer names start as null, unlike the string fields of the drug classes, which
		/// start empty.
		/// </summary>
		private string _prnRed;
		public string PrnRed{
			get { return _prnRed; }
			set { _prnRed = value; }
		}
		
		private string _prnWhite;
		public string PrnWhite{
			get { return _prnWhite; }
			set { _prnWhite = value; }
		}
		
		private string _prnProm;
		public string PrnProm{
			get { return _prnProm; }
			set { _prnProm = value; }
		}

	}
}
