/*
 * An intolerance problem whose Codice is routed by CodiceTipo: with AIC it is the ministry code
 * field, otherwise it is the inherited Icd9. It also carries ATC and active-substance codes, a
 * relevance flag and a reaction note. It converts to and from key/value pairs through Load,
 * SetValuey and ValueFromKey. The obsolete IdIntolleranzaMw and Nota properties are aliases for Id
 * and Reazione.
 */
using System;

namespace Beans
{
    public class Intolleranza : Problema, global::Beans.Interface.IProblemaPrescritto, global::Beans.Interface.IReazione
    {
        /// <summary>
        /// Usa Id
        /// </summary>
        [Obsolete("Usa Id")]
        public string IdIntolleranzaMw
        {
            get { return Id; }
            set { Id = value; }
        }

        /// <summary>
        /// Usa Codice
        /// </summary>
        [Obsolete("Usa Codice")]
        public string CodiceMinsan
        {
            // Reads the ministry code field directly, whatever CodiceTipo is. Codice, by contrast,
            // returns Icd9 when the type is not AIC.
            get
            {
                return _codice_minsan;
            }
            set
            {
                _codice_minsan = value;
            }
        }

        private string _codice_minsan = string.Empty;

        /// <summary>
        /// Usa reazione
        /// </summary>
        [Obsolete("Usa reazione")]
        public string Nota
        {
            get { return this.Reazione; }
            set { this.Reazione = value; }
        }

        /// <summary>
        /// Reazione, the obsolete Nota and the key breve_nota_intolleranza all read and write
        /// _nota.
        /// </summary>
        private string _codice_atc = string.Empty, _codice_pa = string.Empty, _nota = string.Empty;
        /// <summary>
        /// Starts true, so a new intolerance counts as relevant until it is set otherwise.
        /// </summary>
        private bool _rilevante = true;

        public string CodicePa
        {
            get { return this._codice_pa; }
            set { this._codice_pa = value; }
        }

        public string Codice
        {
            get
            {
                // The switch reads the current type on every access, so changing CodiceTipo after
                // a code was set makes Codice return the other field, while the earlier value
                // stays stored. For example, with CodiceTipo AIC, setting Codice to X and then
                // changing the type makes Codice return Icd9, while CodiceMinsan still returns X.
                switch (_codice_tipo)
                {
                    case TipoCodice.AIC: return this._codice_minsan;
                    default: return this.Icd9;
                }
            }
            set
            {
                switch (_codice_tipo)
                {
                    case TipoCodice.AIC: this._codice_minsan = value; break;
                    default: this.Icd9 = value; break;
                }
            }
        }
        public string CodiceAtc
        {
            get { return this._codice_atc; }
            set { this._codice_atc = value; }
        }


        public string Reazione
        {
            get { return _nota; }
            set { _nota = value; }
        }
        public bool Rilevante
        {
            get { return _rilevante; }
            set { _rilevante = value; }
        }

        private TipoCodice _codice_tipo;
        public TipoCodice CodiceTipo
        {
            get { return this._codice_tipo; }
            set { this._codice_tipo = value; }
        }

        public Intolleranza(TipoCodice tipo)
        {
            this._codice_tipo = tipo;
        }

        /// <summary>
        /// The parameterless constructor chooses AIC explicitly.
        /// </summary>
        public Intolleranza()
        {
            _codice_tipo = TipoCodice.AIC;
        }

        /// <summary>
        /// This constructor does not set _codice_tipo, so it stays at the enum's default value. The
        /// field that Codice writes therefore depends on which member that default is.
        /// </summary>
        public Intolleranza(string id_intolleranza_mw, string codice_minsan, string codice_atc, string codice_pa, string descrizione)
        {
            this.Id = id_intolleranza_mw;
            this.Codice = codice_minsan;
            this._codice_atc = codice_atc;
            this._codice_pa = codice_pa;
            this.Descrizione = descrizione;
        }


        // carica i dati dell'intolleranza dalle coppie chiave/valore
        public void Load(string[] keys, string[] values)
        {
            // values must be at least as long as keys, or the indexing throws. When a key repeats,
            // the later pair wins.
            for (int i = 0; i < keys.Length; i++)
            {
                this.SetValuey(keys[i], values[i]);
            }
        }

        public void SetValuey(string key_name, string value)
        {
            switch (key_name)
            {
                case "breve_nota_intolleranza": this._nota = value; break;
                case "nome_intolleranza": this.Descrizione = value; break;
                // A date that does not parse sets DataRegistrazione to null, clearing any earlier
                // value instead of keeping it.
                case "data_registrazione":
                    Nullable<DateTime> dt = new Nullable<DateTime>();
                    DateTime datax;
                    if (DateTime.TryParse(value, out datax))
                        dt = datax;
                    this.DataRegistrazione = dt;
                    break;
                // Goes through Codice, so the value lands in the ministry code or in Icd9
                // according to CodiceTipo.
                case "codice_minsan": this.Codice = value; break;
                case "codice_atc": this._codice_atc = value; break;
                // Unknown keys are ignored without error.
                default:
                    break;
            }
        }



        public string ValueFromKey(string key_name)
        {
            string value = string.Empty;

            switch (key_name)
            {
                case "breve_nota_intolleranza":
                    value = this._nota;
                    break;
                case "nome_intolleranza":
                    value = this.Descrizione;
                    break;
                case "data_registrazione":
                    // A missing date becomes the text [N/A]. Passing that text back to SetValuey
                    // fails to parse and gives null, so an empty date survives the round trip.
                    value = this.DataRegistrazione.HasValue ? this.DataRegistrazione.Value.ToString("yyyy-MM-dd") : "[N/A]";
                    break;
                case "codice_minsan":
                    value = this.Codice;
                    break;
                case "codice_atc":
                    value = this._codice_atc;
                    break;
                default:
                    // Unknown keys return an empty string.
                    break;
            }

            return value;
        }
    }
}
