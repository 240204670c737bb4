using System;

namespace Beans{
    /// <summary>
    /// Summary description for AnnotazioneProblema.
    /// </summary>
    public class AnnotazioneProblema
    {
        /// <summary>
        /// All string fields start empty, so reads never return null unless a caller assigns null.
        /// </summary>
        private String idpaziente = String.Empty;
        private String id = String.Empty;
        private String idproblema = String.Empty;
        private string ora = String.Empty;
        private string testo = String.Empty;
        private String tipo = String.Empty;

        /// <summary>
        /// Proprietà che contiene l'id univoco del paziente.
        /// </summary>
        public string IdPaziente{get{return this.idpaziente;}set{this.idpaziente = value;}}
        /// <summary>
        /// Proprietà che contiene l'id eterno della annotazione problema
        /// </summary>
        public string Id{get{return this.id;}set{this.id = value;}}

        /// <summary>
        /// Proprietà che contiene l'id esterno legato al problema.
        /// </summary>
        public string IdProblema {get{return this.idproblema ;} set{this.idproblema = value;}}

        private DateTime? dataregistrazione;
        public DateTime? DataRegistrazione {get{return this.dataregistrazione;} set{this.dataregistrazione = value;}}

        /// <summary>
        /// Proprietà che contiene l'ora
        /// </summary>
        public string Ora {get{return this.ora;} set{this.ora = value;}}

        /// <summary>
        /// Proprietà che contiene il testo dell'annotazione dentro l'annotazione problema.
        /// </summary>
        public string Testo{get{return this.testo;} set{this.testo = value;}}
        /// <summary>
        /// Proprietà che contiene la tipologia dell'annotazione
        /// </summary>
        public string Tipo{get{return this.tipo;} set{this.tipo = value;}}

        /// <summary>
        /// Pairs keys and values by index; values must be at least as long as keys or an
        /// IndexOutOfRangeException is thrown, and extra values are ignored.
        /// </summary>
        public void Load(string[] keys, string[] values){
            for(int i=0;i<keys.Length ;i++)
                SetValuey(keys[i],values[i]);
        }
        /// <summary>
        /// Unknown keys are ignored. Id, IdPaziente and Ora have no key here and are never set by
        /// Load.
        /// </summary>
        public void SetValuey(string key_name, string value){
            switch(key_name){
                case "testo_annotazione" :   this.testo = value; 
                    break;
                case "tipo_annotazione" :    this.tipo = value;
                    break;
                case "data_registrazione" :
                    DateTime data;
                    // An unparsable date is stored as null.
                    this.dataregistrazione = DateTime.TryParse(value, out data) ? data : (DateTime?)null;
                    break;
                case "id_problema_mw"  : this.idproblema = value;
                    break;
            }
        }

        /// <summary>
        /// Mirrors the keys of SetValuey; an unknown key returns an empty string.
        /// </summary>
        public string ValueFromKey(string key_name){
            string s = String.Empty;
            switch(key_name){
                case "testo_annotazione" :   s= this.testo; 
                    break;
                case "tipo_annotazione" :    s = this.tipo;
                    break;
                // A missing date reads "[N/A]", and a present one uses the fixed form yyyy-MM-dd,
                // for example 2020-03-05, whatever the current culture.
                case "data_registrazione" :  s = dataregistrazione.HasValue ? this.dataregistrazione.Value.ToString("yyyy-MM-dd") : "[N/A]";
                    break;
                case "id_problema_mw" :      s = this.idproblema;
                    break;
            }
            return s;
        }
    }
}
