/*
 * Holds the data of one prescription form as a change-tracked object derived from
 * AbstractRegister. Each property setter stores its value and then calls SetModified;
 * ListaIdDettagli is the one setter that only stores the list, and the constructor forwards
 * enableRegister to the base class. Dematerializzata and Oscurata are read-only flags derived from
 * the integer stored under "marca_stampa_pc" in Calsavio. SetExtendedImpegnativa and
 * GetExtendedImpegnativa map ExtendedImpegnativaType keys onto properties, so values can be read
 * and written as strings by key. Writes go through the public setters, so they also mark the
 * object as modified.
 */
using Beans.Beans;
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Beans;
using System;
using System.Collections.Generic;

namespace Beans
{
    /// <summary>
    /// Rappresenta l'impegnativa, rovescio ricetta o Retro ricetta.
    /// </summary>
    public class Impegnativa : AbstractRegister
    {
        private string id;
        private string tipo = string.Empty;
        /// <summary>
        /// Backing field shared by IdAggiuntivo and BAR1BAR2, so writing either property changes
        /// what both of them return.
        /// </summary>
        private string bar1bar2;
        private string _codiceEsterno = string.Empty;
        /// <summary>
        /// Backing field shared by IdPaziente, which exposes it as a string, and IdPazienteMw,
        /// which exposes the IIdMw itself.
        /// </summary>
        private IIdMw _idPazienteMw;
        private DateTime data;
        private string commento;
        private int confezioni;
        private DateTime? dataAggiornamento;
        private Esenzione esenzione;
        private IIdMw idMedico;
        private IIdMw idMedicoTitolare;
        private IIdMw idMedicoPrescrittore;
        private bool? isConcessoSSN;
        private IAsl _asl;
        private string motivo;
        private TipoImpegnativa? _tipoRicetta;
        /// <summary>
        /// Starts null, so Dematerializzata and Oscurata both return false until a dictionary
        /// holding "marca_stampa_pc" is assigned.
        /// </summary>
        private Dictionary<string, string> calsavio = null;
        private string urgenza;
        private string rossaNotaRiga1;
        private string rossaNotaRiga2;
        private string quesitoDiagnostico;
        private string protocollo;
        private string nre;
        private string nrbe;
        private string pinNrbe;

        // riga dell' Impegnativa.
        private List<RigaImpegnativa> _listaIdDettagli = new List<RigaImpegnativa>();
        // come viene consumata la dematerializzazione .
        private string _tipoDematerializzazione = string.Empty;
        // id prodotto da csspa (in allegato nello stessoXML)
        private string _xdImpegnativa = string.Empty;
        // Flag specifico per tipo ricetta medica
        private string _prelievo = string.Empty;
        // Flag specifico per tipo ricetta
        private string _esenzioneStampataSuRicetta = string.Empty;
        // Flag specifico per tipo ricetta FSR
        private string _ottoPerRegione;
        // Flag specifico per tipo Impegnativa
        private string _progetto;
        // Flag specifico per tipo ricetta matermale
        private string _codiceIdentificativoPersonale;
        // Flag specifico per tipo ricetta matermale
        private string _codiceIdentificativoIstituzionale;
        // Flag specifico per tipo ricetta matermale
        private string _numeroTessera;
        // Flag specifico per tipo ricetta matermale
        private string _eta;
        // Flag specifico per tipo ricetta matermale
        private string _retroricetta_statoestero;

        public string Id
        {
            get { return id; }
            set
            {
                id = value;
                SetModified();
            }
        }

        /// <summary>
        /// Alias of BAR1BAR2: both read and write bar1bar2 and both call SetModified, so callers of
        /// either name see the same value.
        /// </summary>
        [Obsolete("Usare BAR1BAR2")]
        public string IdAggiuntivo
        {
            get { return bar1bar2; }
            set
            {
                bar1bar2 = value;
                SetModified();
            }
        }
        public string BAR1BAR2
        {
            get { return bar1bar2; }
            set
            {
                bar1bar2 = value;
                SetModified();
            }
        }

        /// <summary>
        /// String view of _idPazienteMw. A null id reads as string.Empty, and setting null or ""
        /// clears the id. Any other text is wrapped in a new IdMwPatient and is read back through
        /// its IdStr.
        /// </summary>
        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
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
                if (string.IsNullOrEmpty(value))
                {
                    _idPazienteMw = null;
                }
                else
                {
                    _idPazienteMw = new IdMwPatient(value);
                }
                SetModified();
            }
        }

        /// <summary>
        /// Stores the IIdMw as given, without the IdMwPatient wrapping that IdPaziente applies,
        /// then marks the object as modified.
        /// </summary>
        public IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set
            {
                _idPazienteMw = value;
                SetModified();
            }
        }

        /// <summary>
        /// Non-nullable, so an instance whose Data was never set holds default(DateTime).
        /// GetExtendedImpegnativa formats that value like any other.
        /// </summary>
        public DateTime Data
        {
            get { return data; }
            set
            {
                data = value;
                SetModified();
            }
        }

        public string Commento
        {
            get { return commento; }
            set
            {
                commento = value;
                SetModified();
            }
        }

        public string Tipo
        {
            get { return tipo; }
            set
            {
                tipo = value;
                SetModified();
            }
        }

        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set
            {
                _codiceEsterno = value;
                SetModified();
            }
        }

        public DateTime? DataAggiornamento
        {
            get { return dataAggiornamento; }
            set
            {
                dataAggiornamento = value;
                SetModified();
            }
        }
        /// <summary>
        /// Medico che esegue la prescrizione
        /// </summary>
        public IIdMw IdMedico
        {
            get { return idMedico; }
            set
            {
                idMedico = value;
                SetModified();
            }
        }
        /// <summary>
        /// Medico titolare paziente
        /// </summary>
        public IIdMw IdMedicoTitolare
        {
            get { return idMedicoTitolare; }
            set
            {
                idMedicoTitolare = value;
                SetModified();
            }
        }
        /// <summary>
        /// Medico che prepara la prescrizione
        /// </summary>
        public IIdMw IdMedicoPrescrittore
        {
            get { return idMedicoPrescrittore; }
            set
            {
                idMedicoPrescrittore = value;
                SetModified();
            }
        }

        /// <summary>
        /// Three-state flag holding true, false or null; nothing in this class gives it a default
        /// or derives it from other fields.
        /// </summary>
        public bool? IsConcessoSSN
        {
            get { return isConcessoSSN; }
            set
            {
                isConcessoSSN = value;
                SetModified();
            }

        }
        
        /// <summary>
        /// Oggetto per codice esenzione
        /// </summary>
        public Esenzione EsenzioneImpegnativa
        {
            get { return esenzione; }
            set
            {
                esenzione = value;
                SetModified();
            }
        }
        /// <summary>
        /// Asl di appartenenza del medico
        /// </summary>
        public IAsl Asl
        {
            get { return _asl; }
            set
            {
                this._asl = value;
                SetModified();
            }
        }

        /// <summary>
        /// Stored as given with no range check, so zero or negative counts are kept.
        /// </summary>
        public int Confezioni
        {
            get { return confezioni; }
            set
            {
                confezioni = value;
                SetModified();
            }
        }

        public string Motivo
        {
            get { return motivo; }
            set
            {
                motivo = value;
                SetModified();
            }
        }

        public TipoImpegnativa? TipoRicetta
        {
            get { return _tipoRicetta; }
            set
            {
                _tipoRicetta = value;
                SetModified();
            }
        }

        /// <summary>
        /// Only replacing the whole dictionary calls SetModified. Adding or changing entries in the
        /// dictionary returned by the getter does not, yet those edits still change what
        /// Dematerializzata and Oscurata return.
        /// </summary>
        public Dictionary<string, string> Calsavio
        {
            get { return calsavio; }
            set
            {
                calsavio = value;
                SetModified();
            }
        }
        /// <summary>
        /// Urgenza prescrizione
        /// </summary>
        public string Urgenza
        {
            get { return urgenza; }
            set
            {
                urgenza = value;
                SetModified();
            }
        }

        public string RossaNotaRiga1
        {
            get { return rossaNotaRiga1; }
            set
            {
                rossaNotaRiga1 = value;
                SetModified();
            }
        }

        public string RossaNotaRiga2
        {
            get { return rossaNotaRiga2; }
            set
            {
                rossaNotaRiga2 = value;
                SetModified();
            }
        }

        public string QuesitoDiagnostico
        {
            get { return quesitoDiagnostico; }
            set
            {
                quesitoDiagnostico = value;
                SetModified();
            }
        }

        /// <summary>
        /// Protocollo basso rischio
        /// </summary>
        public string Protocollo
        {
            get { return protocollo; }
            set
            {
                protocollo = value;
                SetModified();
            }
        }

        /// <summary>
        /// Numero ricetta elettronica (TS)
        /// </summary>
        public string NRE
        {
            get { return nre; }
            set
            {
                nre = value;
                SetModified();
            }
        }

        /// <summary>
        /// Numero Impegnativa cartacea (TS)
        /// </summary>
        public string NRBE
        {
            get { return nrbe; }
            set
            {
                nrbe = value;
                SetModified();
            }
        }

        public string PINNRBE
        {
            get { return pinNrbe; }
            set
            {
                pinNrbe = value;
                SetModified();
            }
        }

        /// <summary>
        /// Lista delle righe.
        /// </summary>
        public List<RigaImpegnativa> ListaIdDettagli
        {
            // Starts as an empty list. Assigning a new list does not call SetModified, and neither
            // does adding rows to the list returned by the getter.
            get { return _listaIdDettagli; }
            set { _listaIdDettagli = value; }
        }

        /// <summary>
        /// Dematerializzazione
        /// </summary>
        public string TipoDematerializzazione
        {
            // Starts as string.Empty, like XdImpegnativa, Prelievo and EsenzioneStampataSuRicetta,
            // so reading it before any write gives "" rather than null.
            get { return _tipoDematerializzazione; }
            set
            {
                _tipoDematerializzazione = value;
                SetModified();
            }
        }
        /// <summary>
        /// id singola imp
        /// </summary>
        public string XdImpegnativa
        {
            get { return _xdImpegnativa; }
            set
            {
                _xdImpegnativa = value;
                SetModified();
            }
        }

        // Tipo prelevo tipo ricetta medica

        public string Prelievo
        {
            get { return _prelievo; }
            set
            {
                _prelievo = value;
                SetModified();
            }
        }

        /// <summary>
        /// 8 per regione solo ricetta FSR
        /// </summary>
        public string OttoPerRegione
        {
            // No initializer, so this reads null until set, as do Progetto, the three tessera
            // fields, Eta and RetroRicetta_StatoEstero.
            get { return _ottoPerRegione; }
            set
            {
                _ottoPerRegione = value;
                SetModified();
            }
        }

        /// <summary>
        /// Progetto
        /// </summary>
        public string Progetto
        {
            get { return _progetto; }
            set
            {
                _progetto = value;
                SetModified();
            }
        }
        /// <summary>
        /// Per impegnative tessera materne
        /// CIP
        /// </summary>
        public string CodiceIdentificativoPersonale
        {
            get { return _codiceIdentificativoPersonale; }
            set
            {
                _codiceIdentificativoPersonale = value;
                SetModified();
            }
        }
        /// <summary>
        /// Tessera Materne
        /// CIC
        /// </summary>
        public string CodiceIdentificativoIstituzionale
        {
            get { return _codiceIdentificativoIstituzionale; }
            set
            {
                _codiceIdentificativoIstituzionale = value;
                SetModified();
            }
        }

        /// <summary>
        /// Per impegnative tessera materne
        /// </summary>
        public string NumeroTessera
        {
            get { return _numeroTessera; }
            set
            {
                _numeroTessera = value;
                SetModified();
            }
        }

        public string EsenzioneStampataSuRicetta
        {
            get { return _esenzioneStampataSuRicetta; }
            set
            {
                _esenzioneStampataSuRicetta = value;
                SetModified();
            }
        }

        public string RetroRicetta_StatoEstero
        {
            get { return _retroricetta_statoestero; }
            set
            {
                _retroricetta_statoestero = value;
                SetModified();
            }
        }

        public string Eta
        {
            get { return this._eta; }
            set
            {
                _eta = value;
                SetModified();
            }
        }
        /// <summary>
        /// Indica se l'impegnativa è dematerializzata
        /// </summary>
        public bool Dematerializzata
        {
            get
            {
                // Dematerializzata is derived from the "marca_stampa_pc" entry in Calsavio: a
                // missing dictionary or missing key gives false.
                if (Calsavio == null || !Calsavio.ContainsKey("marca_stampa_pc"))
                {
                    return false;
                }
                // The check above has already confirmed the key, so the indexer does not throw
                // KeyNotFoundException here.
                string codice = Calsavio["marca_stampa_pc"];
                int codiceIntero = -1;
                // When parsing fails, int.TryParse sets codiceIntero to 0 and overwrites the -1. A
                // non-numeric or null entry therefore counts as 0 and gives false.
                int.TryParse(codice, out codiceIntero);
                // Only values of 4 and above count as dematerialized: "4" or "5" gives true, while
                // "3" or "-2" gives false.
                if (codiceIntero <= 3)
                {
                    return false;
                }
                return true;
            }
        }
        
        /// <summary>
        /// Indica se l'impegnativa è oscurata
        /// </summary>
        public bool Oscurata
        {
            get
            {
                // Same lookup as Dematerializzata: without the dictionary or the "marca_stampa_pc"
                // key, the form is not obscured.
                if (Calsavio == null || !Calsavio.ContainsKey("marca_stampa_pc"))
                {
                    return false;
                }
                string codice = Calsavio["marca_stampa_pc"];
                int codiceIntero = -1;
                // As in Dematerializzata, a failed parse leaves 0 rather than -1, which lands in
                // the false branch below.
                int.TryParse(codice, out codiceIntero);
                // True only for 2, 3 and values of 6 or more. So "2" or "3" is obscured but not
                // dematerialized, "4" or "5" is dematerialized but not obscured, and "6" or "7" is
                // both.
                if (codiceIntero <= 1 || codiceIntero == 4 || codiceIntero == 5  )
                {
                    return false;
                }
                return true;
            }
        }
        #region Constructor

        /// <summary>
        /// Creo un istanza della classe Impegnativa
        /// </summary>
        /// <param name="enableRegister">Attiva i log delle operazioni sulla classe Register</param>
        public Impegnativa(bool enableRegister = true) : base(enableRegister)
        {
            
        }

        #endregion
        /// <summary>
        ///  Metodo per impostare i dati dai valori di lin/col
        /// </summary>
        /// <param name="type">Tipo dato</param>
        /// <param name="valore">valore</param>
        public void SetExtendedImpegnativa(ExtendedImpegnativaType type, string valore)
        {
            // A key without a case here is ignored without any error. Each case writes through the
            // public setter, so each one also calls SetModified.
            switch (type)
            {
                case ExtendedImpegnativaType.TIPO:
                    TipoDematerializzazione = valore;
                    break;
                case ExtendedImpegnativaType.PROTOCOLLO:
                    Protocollo = valore;
                    break;
                case ExtendedImpegnativaType.XDIMP:
                    XdImpegnativa = valore;
                    break;
                case ExtendedImpegnativaType.BAR1BAR2:
                    BAR1BAR2 = valore;
                    break;
                case ExtendedImpegnativaType.NRE:
                    NRE = valore;
                    break;
                case ExtendedImpegnativaType.NRBE:
                    NRBE = valore;
                    break;
                case ExtendedImpegnativaType.FIRMATARIO:
                    // The text is wrapped in a new IdMwUser. GetExtendedImpegnativa later returns
                    // the IdEsa of that stored id, not the text passed here.
                    IdMedicoPrescrittore = new IdMwUser(valore);
                    break;
                case ExtendedImpegnativaType.DATA:
                    // DATA must be exactly in the form yyyy-MM-dd, for example "2020-03-15", or
                    // dd-MM-yyyy as returned by GetExtendedImpegnativa; any other form makes
                    // ParseExact throw a FormatException.
                    string format = "yyyy-MM-dd";
                    // The second argument enables user overrides of the culture. Both formats use
                    // '-' as a literal character, so the culture does not change which separators
                    // are accepted.
                    var culture = new System.Globalization.CultureInfo("it-IT", true);
                    // With DateTimeStyles.None, surrounding whitespace is rejected and the parsed
                    // value has time 00:00 and Kind Unspecified. Assigning through Data also calls
                    // SetModified.
                    Data = DateTime.ParseExact(valore, new[] { format, "dd-MM-yyyy" }, culture, System.Globalization.DateTimeStyles.None);
                    break;
                case ExtendedImpegnativaType.OTTO_PER_REGIONE:
                    OttoPerRegione = valore;
                    break;
                case ExtendedImpegnativaType.PROGETTO:
                    Progetto = valore;
                    break;
                case ExtendedImpegnativaType.PINNRBE:
                    PINNRBE = valore;
                    break;
            }
        }
        /// <summary>
        /// Metodo per prendere i dati dai valori di lin/col
        /// </summary>
        /// <param name="type">Tipo dato da estrarre</param>
        /// <returns></returns>
        public string GetExtendedImpegnativa(ExtendedImpegnativaType type)
        {
            // Keys without a case return string.Empty. Other keys return the raw property value,
            // so TipoDematerializzazione and XdImpegnativa read "" before any write, while
            // BAR1BAR2, NRE, NRBE, Protocollo, OttoPerRegione, Progetto and PINNRBE read null.
            switch (type)
            {
                case ExtendedImpegnativaType.TIPO:
                    return TipoDematerializzazione;
                case ExtendedImpegnativaType.PROTOCOLLO:
                    return Protocollo;
                case ExtendedImpegnativaType.XDIMP:
                    return XdImpegnativa;
                case ExtendedImpegnativaType.BAR1BAR2:
                    return BAR1BAR2;            
                case ExtendedImpegnativaType.NRE:
                    return NRE;
                case ExtendedImpegnativaType.NRBE:
                    return NRBE;
                case ExtendedImpegnativaType.FIRMATARIO:
                    // Requires IdMedicoPrescrittore to be set, for example by
                    // SetExtendedImpegnativa with FIRMATARIO; it returns that id's IdEsa.
                    return IdMedicoPrescrittore.IdEsa;
                case ExtendedImpegnativaType.DATA:
                    // Formats as dd-MM-yyyy, one of the two forms SetExtendedImpegnativa accepts
                    // for DATA. Writing this string back restores the same day with the time reset
                    // to 00:00.
                    return Data.ToString("dd-MM-yyyy");
                case ExtendedImpegnativaType.OTTO_PER_REGIONE:
                    return OttoPerRegione;
                case ExtendedImpegnativaType.PROGETTO:
                    return Progetto;
                case ExtendedImpegnativaType.PINNRBE:
                    return PINNRBE;
                default:
                    return string.Empty;
            }
        }
    }
}
