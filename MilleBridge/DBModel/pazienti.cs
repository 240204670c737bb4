using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table pazienti; property names are its column names.</summary>
    public class pazienti
    {
        public string codice { get; set; }
        public string cognome { get; set; }
        public string nome { get; set; }
        public string codice_fiscale { get; set; }
        public DateTime? decesso { get; set; }
        public string sesso { get; set; }
        public DateTime? nascita { get; set; }
        public string comune_di_nascita { get; set; }
        public string codice_comune_nasc { get; set; }
        public string provincia_nascita { get; set; }
        public string pa_convenzione { get; set; }
        public string userid { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
