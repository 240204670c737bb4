using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_intoll; property names are its column names.</summary>
    public class cart_intoll
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string in_codes { get; set; }
        public string in_codifa { get; set; }
        public string co_atc { get; set; }
        public string in_nota { get; set; }
        public string in_attivo { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
