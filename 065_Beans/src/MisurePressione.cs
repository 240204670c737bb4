/*
 * Keeps one blood pressure reading, with maximum, minimum and heart rate held as strings, plus the
 * time it was taken and a short note. It also holds the ids of the patient, doctor and problem the
 * reading belongs to. Load and SetValuey fill the reading from parallel key and value arrays using
 * five fixed keys, and ValueFromKey reads the same five keys back as strings. The id fields are
 * reachable only through their properties, which store values without change tracking.
 */
namespace Beans
{
    using System;

    public class MisurePressione
    {
        #region fields
        private string id;
        private DateTime? data_esecuzione;
        private string frequenza_cardiaca;
        private string massima;
        private string minima;
        private string nota;       
        private string _codiceEsterno = string.Empty;
        private DateTime? dataAggiornamento;
        private global::Beans.Interface.IIdMw idMedico;
        private string idProblema;
        #endregion

        #region properties
        public string Id { get { return this.id; } set { this.id = value; } }
        /// <summary>
        /// data e ora di esecuzione delle misurazioni
        /// </summary>
        public DateTime? DataEsecuzione { get { return this.data_esecuzione; } set { this.data_esecuzione = value; } }
        /// <summary>
        /// frequenza cardiaca
        /// </summary>
        public string FrequenzaCardiaca { get { return this.frequenza_cardiaca; } set { this.frequenza_cardiaca = value; } }
        /// <summary>
        /// pressione massima
        /// </summary>
        public string Massima { get { return this.massima; } set { this.massima = value; } }
        /// <summary>
        /// pressione minima
        /// </summary>
        public string Minima { get { return this.minima; } set { this.minima = value; } }
        /// <summary>
        /// Breve nota memorizzata al momento della misurazione
        /// </summary>
        public string Nota {
            get { return this.nota; }
            set { this.nota = value; }
        }

        public string CodiceEsterno
        {
            get { return this._codiceEsterno; }
            set { this._codiceEsterno = value; }
        }

        public DateTime? DataAggiornamento
        {
            get { return this.dataAggiornamento; }
            set { this.dataAggiornamento = value; }
        }

        public global::Beans.Interface.IIdMw IdMedico
        {
            get { return this.idMedico; }
            set { this.idMedico = value; }
        }

        public string IdProblema
        {
            get { return this.idProblema; }
            set { this.idProblema = value; }
        }


        /// <summary>
        /// Shared by IdPaziente, which exposes it as a string, and IdPazienteMw, which exposes the
        /// IIdMw itself.
        /// </summary>
        private global::Beans.Interface.IIdMw _idPazienteMw;
        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
            // A missing id reads as string.Empty. Setting null or "" clears it, and any other text
            // is wrapped in a new IdMwPatient.
            get
            {
                if (_idPazienteMw == null)
                {
                    return System.String.Empty;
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
            }
        }
        public global::Beans.Interface.IIdMw IdPazienteMw { get { return this._idPazienteMw; } set { this._idPazienteMw = value; } }
        #endregion

        #region Method
        /// <summary>
        /// Method to load the object from a values dictionary
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="values"></param>
        public void Load(string[] keys, string[] values)
        {
            // Reads values[i] for each keys[i], so values needs at least as many entries as keys,
            // or an IndexOutOfRangeException is thrown. Extra values are ignored, and a repeated
            // key keeps its last value: keys {"pressione_massima","pressione_massima"} with values
            // {"120","130"} leaves Massima "130".
            for (int i = 0; i < keys.Length; i++)
            {
                SetValuey(keys[i], values[i]);
            }
        }
        /// <summary>
        /// Method to load a single value dictionary
        /// </summary>
        /// <param name="key_name"></param>
        /// <param name="value"></param>
        public void SetValuey(string key_name, string value)
        {
            // Keys are matched exactly and case-sensitively. Any other key, including null, falls
            // to default and changes nothing.
            switch (key_name)
            {
                case "pressione_massima":
                    this.massima = value;
                    break;
                case "pressione_minima":
                    this.minima = value;
                    break;
                case "frequenza_cardiaca":
                    this.frequenza_cardiaca = value;
                    break;
                case "data_esecuzione":
                    DateTime _d;
                    // An unparsable date does not fail: it is stored as null.
                    this.data_esecuzione = DateTime.TryParse(value, out _d) ? _d : (DateTime?)null;
                    break;                    
                case "breve_nota_pressione":
                    this.nota = value;
                    break;
                    
                default: return;
            }            
        }
        /// <summary>
        /// Method to take a value from the dictionarey
        /// </summary>
        /// <param name="key_name"></param>
        /// <returns></returns>
        public string ValueFromKey(string key_name)
        {
            // Starts empty, so unknown keys return String.Empty. A known key whose field was never
            // set returns null instead.
            string s = String.Empty;
            switch (key_name)
            {
                case "pressione_massima":
                    s = this.massima;
                    break;
                case "pressione_minima":
                    s = this.minima;
                    break;
                case "frequenza_cardiaca":
                    s = this.frequenza_cardiaca;
                    break;
                case "data_esecuzione":
                    // A missing time gives "[N/A]"; otherwise only the date part is kept. A
                    // reading taken in the afternoon comes back at midnight after a round trip
                    // through SetValuey, and "[N/A]" fails to parse there and becomes null again.
                    s = (this.data_esecuzione == null)?"[N/A]":this.data_esecuzione.Value.ToString("yyyy-MM-dd");
                    break;
                case "breve_nota_pressione":
                    s = this.nota;
                    break;
                
                default: 
                    break;
            }
            return s;
        }
        #endregion
    }
}
