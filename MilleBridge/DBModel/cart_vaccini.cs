using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_vaccini; property names are its column names.</summary>
    public class cart_vaccini
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string va_code { get; set; }
        public string va_tipo { get; set; }
        public string co_codifa { get; set; }
        public string co_des { get; set; }
        public string lotto { get; set; }
        public string dose { get; set; }
        public string fatto_io { get; set; }
        public string flag_reazioni_avverse { get; set; }
        public string va_note { get; set; }
        public string ora { get; set; }
        public DateTime? va_data { get; set; }
        public DateTime? va_scad { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
