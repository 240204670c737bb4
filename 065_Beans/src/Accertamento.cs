/*
 * Holds one prescribed item with its outcome: codes, branches, quantities, dates, exemption,
 * result text and the ids of patient, doctor and performer. Besides plain properties it offers a
 * string-keyed mapping. Load feeds key/value pairs to SetValuey, which writes a fixed set of
 * fields, and ValueFromKey reads the same keys back, turning dates into yyyy-MM-dd text. The
 * exemption code and sigla live on the EsenzioneApplicata object, which the obsolete wrapper
 * properties create on demand. Refertato and GetOrigineSpesaIndotto derive their answers from
 * stored text and keep no state of their own.
 */
using System.Collections.Generic;
using System;
using Beans.Interface;

namespace Beans
{

    public class Accertamento : IAccertamento
    {

        /// <summary>
        /// String fields start as empty strings, so their getters return "" until set. The setters
        /// still accept null, which then flows out of the getters and out of ValueFromKey.
        /// </summary>
        private string _id = string.Empty;
        private string _riga_id = string.Empty;
        private string _nome = string.Empty;
        private string _acc_code = string.Empty;
        private string _acc_nt_code = string.Empty;
        private string _codice_mw_fuori_norma = string.Empty;
        private string _branca_iniziale = string.Empty;
        private string _branca_finale = string.Empty;
        /// <summary>
        /// Null when unset. The bulk constructor fills it from the raw text through
        /// Utils.ConvertAssociabilita.
        /// </summary>
        private TipoAssociabilita? _prn;
        private string _id_problema_mw = string.Empty;
        private string _codice_icd9 = string.Empty;
        private string _codice_icd9_sub = string.Empty;
        private string _codiceAggiuntivo = string.Empty;
        private int _quantita = 0;
        private int _max_ciclo = 0;
        /// <summary>
        /// Neither constructor nor SetValuey sets this flag, so it stays false until IsPngla is
        /// assigned.
        /// </summary>
        private bool _isPngla = false;
        private string _ciclo_o_gruppo = string.Empty;
        private string _nota = string.Empty;
        private int _num_prestazioni = 0;
        /// <summary>
        /// Starts empty. The bulk constructor adds BrancaIniziale as its first entry, but later
        /// changes to BrancaIniziale do not touch this list.
        /// </summary>
        private List<string> _lista_branche = new List<string>();
        private string _prezzo = string.Empty;
        private string _origine_spesa = string.Empty;
        /// <summary>
        /// The bulk constructor leaves the three nullable dates null; they are filled only through
        /// their properties or SetValuey.
        /// </summary>
        private DateTime? _data_richiesta = null;
        private DateTime? _data_esecuzione = null;
        private DateTime? _data_esecuzione_presunta = null;

        private string _risultato = string.Empty;
        private string _valore_breve = string.Empty;
        private string _ac_um = string.Empty;
        private string _codiceEsterno = string.Empty;
        private string _codiceProblemaEsterno = string.Empty;
        private string _codificato = string.Empty;
        private DateTime? dataRegistrazione = null;
        private DateTime? dataAggiornamento = null;
        /// <summary>
        /// Created up front so the CodiceEsenzione and SiglaEsenzione getters return its values
        /// instead of null. They return null only after null is assigned to EsenzioneApplicata.
        /// </summary>
        private EsenzioneBase _esenzione = new EsenzioneBase();
        private string _idAccertamentoPadre = string.Empty;
        IIdMw _idMedico = null;
        /// <summary>
        /// Shared by IdPaziente and IdPazienteMw. The string property wraps or unwraps this same
        /// object, so setting either one changes both.
        /// </summary>
        IIdMw _idPazienteMw = null;
        bool? inEvidenza = null;
        bool? _pagato = null;
        bool? _stampato = null;
        private string _rowidProbOrig = string.Empty;
        private string _valore_normale = string.Empty;
        private string _codiceRao = string.Empty;
        private string _fonteNomenclatore = string.Empty;
        IIdMw _idEsecutore = null;

        public Accertamento()
        {

        }

        /// <summary>
        /// Fills the object from raw column values in one call. The exemption code and sigla pass
        /// through the wrapper properties, so they land on the EsenzioneApplicata already created
        /// by the field initialiser. This constructor does not set Id, the dates, the patient,
        /// doctor and performer ids, or the result fields other than AcUm, so they keep their
        /// defaults.
        /// </summary>
        public Accertamento(string riga_id, string nome, string code_ese, string sigla_ese, string acc_code, string acc_nt_code,
                            string branca_iniziale, string branca_finale, string prn, string id_problema_mw, string codice_icd9, string codice_icd9_sub, int quantita,
                            int max_ciclo, string ciclo_o_gruppo, string nota, int num_prestazioni, string prezzo, string origine_spesa,
                            string ac_um)
        {
            _riga_id = riga_id;
            _nome = nome;
            this.CodiceEsenzione = code_ese;
            this.SiglaEsenzione = sigla_ese;
            _acc_code = acc_code;
            _acc_nt_code = acc_nt_code;
            _branca_iniziale = branca_iniziale;
            _branca_finale = branca_finale;
            _prn = Utils.ConvertAssociabilita(prn);
            _id_problema_mw = id_problema_mw;
            _codice_icd9 = codice_icd9;
            _codice_icd9_sub = codice_icd9_sub;
            _quantita = quantita;
            _max_ciclo = max_ciclo;
            _ciclo_o_gruppo = ciclo_o_gruppo;
            _nota = nota;
            _num_prestazioni = num_prestazioni;
            _prezzo = prezzo;
            _origine_spesa = origine_spesa;
            _ac_um = ac_um;
            // Adds the branch as given, even when it is null or empty, so the list then holds one
            // entry either way.
            _lista_branche.Add(_branca_iniziale);
        }

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string RigaId
        {
            get { return _riga_id; }
            set { _riga_id = value; }
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }


        [Obsolete("Usare EsenzioneApplicata.Codice")]
        public string CodiceEsenzione
        {
            // Returns null rather than "" when no exemption object exists. The setter below
            // creates one first, so after any assignment the getter reflects the new value.
            get { return (EsenzioneApplicata == null) ? null : EsenzioneApplicata.Codice; }
            set { if (EsenzioneApplicata == null) EsenzioneApplicata = new EsenzioneBase(); EsenzioneApplicata.Codice = value; }
        }

        [Obsolete("Usare EsenzioneApplicata.Sigla")]
        public string SiglaEsenzione
        {
            get { return (EsenzioneApplicata == null) ? null : EsenzioneApplicata.Sigla; }
            set { if (EsenzioneApplicata == null) EsenzioneApplicata = new EsenzioneBase(); EsenzioneApplicata.Sigla = value; }
        }

        public string CodiceAccertamento
        {
            get { return _acc_code; }
            set { _acc_code = value; }
        }

        public string CodiceAccertamentoNomenclatore
        {
            get { return _acc_nt_code; }
            set { _acc_nt_code = value; }
        }

        public string BrancaIniziale
        {
            get { return _branca_iniziale; }
            set { _branca_iniziale = value; }
        }

        public string BrancaFinale
        {
            get { return _branca_finale; }
            set { _branca_finale = value; }
        }

        public TipoAssociabilita? Associabilita
        {
            get { return _prn; }
            set { _prn = value; }
        }

        public string IdProblema
        {
            get { return _id_problema_mw; }
            set { _id_problema_mw = value; }
        }

        public string CodiceIcd9
        {
            get { return _codice_icd9; }
            set { _codice_icd9 = value; }
        }

        public string CodiceIcd9sub
        {
            get { return _codice_icd9_sub; }
            set { _codice_icd9_sub = value; }
        }

        public int Quantita
        {
            get { return _quantita; }
            set { _quantita = value; }
        }

        public int MaxCiclo
        {
            get { return _max_ciclo; }
            set { _max_ciclo = value; }
        }

        public bool IsPngla
        {
            get { return _isPngla; }
            set { _isPngla = value; }
        }

        public string CicloGruppo
        {
            get { return _ciclo_o_gruppo; }
            set { _ciclo_o_gruppo = value; }
        }

        public string Nota
        {
            get { return _nota; }
            set { _nota = value; }
        }

        public int NumPrestazioni
        {
            get { return _num_prestazioni; }
            set { _num_prestazioni = value; }
        }

        /// <summary>
        /// The setter replaces the whole list and stores null as is, so after that assignment
        /// readers of ListaBranche must cope with null.
        /// </summary>
        public List<string> ListaBranche
        {
            get { return _lista_branche; }
            set { _lista_branche = value; }
        }

        public string Prezzo
        {
            get { return _prezzo; }
            set { _prezzo = value; }
        }

        public string AcUm
        {
            get { return _ac_um; }
            set { _ac_um = value; }
        }

        public string OrigineSpesa
        {
            get { return _origine_spesa; }
            set { _origine_spesa = value; }
        }

        public DateTime? DataRichiesta
        {
            get { return _data_richiesta; }
            set { _data_richiesta = value; }
        }

        public DateTime? DataEsecuzione
        {
            get { return _data_esecuzione; }
            set { _data_esecuzione = value; }
        }

        public DateTime? DataEsecuzionePresunta
        {
            get { return _data_esecuzione_presunta; }
            set { _data_esecuzione_presunta = value; }
        }

        public string Risultato
        {
            get { return _risultato; }
            set { _risultato = value; }
        }

        public string ValoreBreve
        {
            get { return _valore_breve; }
            set { _valore_breve = value; }
        }

        public string CodiceMwRisultatoFuoriNorma
        {
            get { return _codice_mw_fuori_norma; }
            set { _codice_mw_fuori_norma = value; }
        }

        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set { _codiceEsterno = value; }
        }

        public string CodiceAggiuntivo
        {
            get { return _codiceAggiuntivo; }
            set { _codiceAggiuntivo = value; }
        }

        public string CodiceProblemaEsterno
        {
            get { return _codiceProblemaEsterno; }
            set { _codiceProblemaEsterno = value; }
        }

        public string Codificato
        {
            get { return _codificato; }
            set { _codificato = value; }
        }

        public DateTime? DataRegistrazione
        {
            get { return dataRegistrazione; }
            set { dataRegistrazione = value; }
        }

        public DateTime? DataAggiornamento
        {
            get { return dataAggiornamento; }
            set { dataAggiornamento = value; }
        }

        public EsenzioneBase EsenzioneApplicata
        {
            get { return _esenzione; }
            set { _esenzione = value; }
        }

        public string IdAccertamentoPadre
        {
            get { return _idAccertamentoPadre; }
            set { _idAccertamentoPadre = value; }
        }


        public IIdMw IdMedico
        {
            get { return _idMedico; }
            set { _idMedico = value; }
        }


        public IIdMw IdEsecutore
        {
            get { return _idEsecutore; }
            set { _idEsecutore = value; }
        }


        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
            // Reads the id text of _idPazienteMw, or "" when there is none. Setting null or ""
            // clears the reference, and any other text is wrapped in a new IdMwPatient: "123"
            // becomes new IdMwPatient("123"), which IdPazienteMw then returns too.
            get { return _idPazienteMw == null ? string.Empty : _idPazienteMw.IdStr; }
            set {
                if (string.IsNullOrEmpty(value))
                    _idPazienteMw = null;
                else
                    _idPazienteMw = new IdMwPatient(value); }
        }


        public IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set { _idPazienteMw = value; }
        }

        public bool? InEvidenza
        {
            get { return inEvidenza; }
            set { inEvidenza = value; }
        }

        public bool? Stampato
        {
            get { return _stampato; }
            set { _stampato = value; }
        }

        public bool? Pagato
        {
            get { return _pagato; }
            set { _pagato = value; }
        }

        /// <summary>
        /// Computed, never stored and never null despite the nullable type: true when ValoreNormale
        /// or Risultato holds a non-blank character. For example, Risultato "  " with ValoreNormale
        /// "" gives false, while Risultato "12" gives true. SetValuey can fill Risultato through
        /// risultato_referto but never ValoreNormale.
        /// </summary>
        public bool? Refertato
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ValoreNormale) || !string.IsNullOrWhiteSpace(Risultato);
            }
        }

        public string RowidProblemaOriginale
        {
            get
            {
                return _rowidProbOrig;
            }
            set
            {
                _rowidProbOrig = value;
            }
        }


        public string ValoreNormale
        {
            get
            {
                return _valore_normale;
            }
            set
            {
                _valore_normale = value;
            }
        }

        public string CodiceGiustificativo
        {
            get
            {
                return _codiceRao;
            }
            set
            {
                _codiceRao = value;
            }
        }

        public string FonteNomenclatore
        {
            get
            {
                return _fonteNomenclatore;
            }
            set
            {
                _fonteNomenclatore = value;
            }
        }

        /// <summary>
        /// These three auto-properties start null, unlike the string fields above, which start as
        /// "".
        /// </summary>
        public string pai_protocollo { get; set; }
        public string pai_procedura { get; set; }
        public string ImportTimestamp{ get; set; }

        /// <summary>
        /// Pairs keys and values by position. If values holds fewer items than keys, an
        /// IndexOutOfRangeException stops the loop part way and the pairs already applied stay in
        /// place. Extra values are ignored, and a null array throws.
        /// </summary>
        public void Load(string[] keys, string[] values)
        {
            for (int c = 0; c < keys.Length; c++)
            { 
                SetValuey(keys[c], values[c]);
            }
        }
        /// <summary>
        /// Maps a fixed set of column names to fields by exact, case-sensitive match. Any other key
        /// is silently ignored, so a misspelt name changes nothing and raises no error. Keys write
        /// the backing fields directly, except the exemption sigla, which goes through
        /// SiglaEsenzione.
        /// </summary>
        public void SetValuey(string key_name, string value)
        {
            string res = string.Empty;
            switch (key_name)
            {
                case "codice_mw_prescrizione": this._acc_code = value; break;
                // This key writes BrancaFinale only and leaves ListaBranche unchanged.
                case "codice_mw_tipo_prescrizione": this._branca_finale = value; break;
                case "nome_prescrizione": this._nome = value; break;
                case "data_richiesta":
                    // When TryParse fails, the field is set to null, so a bad or empty string
                    // leaves the date unset. Parsing uses the current culture. The same applies
                    // to the two dates below.
                    DateTime dtp;
                    this._data_richiesta = DateTime.TryParse(value, out dtp) ? dtp : (DateTime?)null;
                    break;
                case "data_esecuzione":
                    DateTime dte;
                    this._data_esecuzione = DateTime.TryParse(value, out dte) ? dte : (DateTime?)null;
                    break;

                case "data_esecuzione_presunta":
                    DateTime dtep;
                    this._data_esecuzione_presunta = DateTime.TryParse(value, out dtep) ? dtep : (DateTime?)null;
                    break;

                // Going through SiglaEsenzione recreates EsenzioneApplicata if it was set to null,
                // then stores the sigla on it.
                case "codice_mw_tipo_esenzione": this.SiglaEsenzione = value; break;
                case "codice_mw_fuori_norma": this._codice_mw_fuori_norma = value; break;
                case "codice_nomenclatore_tariffario": this._acc_nt_code = value; break;
                case "risultato_referto": this._risultato = value; break;
                case "risultato_valore_breve": this._valore_breve = value; break;
                case "ac_um": this._ac_um = value; break;
            }
        }

        /// <summary>
        /// Reads back the same keys SetValuey writes and returns "" for any other key. Dates are
        /// formatted as yyyy-MM-dd, so the time of day is dropped and a value loaded with hours and
        /// minutes does not survive a round trip unchanged.
        /// </summary>
        public string ValueFromKey(string key_name)
        {
            string res = string.Empty;
            switch (key_name)
            {
                case "codice_mw_prescrizione": res = this._acc_code; break;
                case "codice_mw_tipo_prescrizione": res = this._branca_finale; break;
                case "nome_prescrizione": res = this._nome; break;
                case "data_richiesta":
                    // A date that failed to parse is stored as null, so it comes out as an empty
                    // string.
                    if (_data_richiesta != null)
                    {
                        DateTime dtp = _data_richiesta.Value;
                        res = dtp.ToString("yyyy-MM-dd");
                    }
                    break;
                case "data_esecuzione":
                    if (_data_esecuzione != null)
                    {
                        DateTime dte = _data_esecuzione.Value;
                        res = dte.ToString("yyyy-MM-dd");
                    }
                    break;

                case "data_esecuzione_presunta":
                    if (_data_esecuzione_presunta != null)
                        res = _data_esecuzione_presunta.Value.ToString("yyyy-MM-dd");
                    break;
                // Can return null instead of "" when EsenzioneApplicata has been set to null,
                // because the SiglaEsenzione getter then returns null.
                case "codice_mw_tipo_esenzione": res = this.SiglaEsenzione; break;
                case "codice_mw_fuori_norma": res = this._codice_mw_fuori_norma; break;
                case "codice_nomenclatore_tariffario": res = this._acc_nt_code; break;
                case "risultato_referto": res = this._risultato; break;
                case "risultato_valore_breve": res = this._valore_breve; break;
                case "ac_um": res = this._ac_um; break;
            }
            return res;
        }


        /// <summary>
        /// Classifies OrigineSpesa case-insensitively. "S" gives true, while "D", "H", "E", "L",
        /// "O" and "P" give false. A null or empty value also gives false, and anything else, such
        /// as padded text like " S" or a longer code, gives null. For example, "s" upper-cases to
        /// "S" and returns true.
        /// </summary>
        public bool? GetOrigineSpesaIndotto()
        {
            if (string.IsNullOrEmpty(_origine_spesa))
                return false;
            switch (_origine_spesa.ToUpper())
            {
                case "S": return true;
                case "D": return false;
                case "H": return false;
                case "E": return false;
                case "L": return false;
                case "O": return false;
                case "P": return false;
                default: return null;
            }
        }
    }
}
