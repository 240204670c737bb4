using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_paz_ese; property names are its column names.</summary>
    public class cart_paz_ese
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string cp_code { get; set; }
        public string cod_ese { get; set; }
        public string numese { get; set; }
        public string motese { get; set; }
        public DateTime? dese { get; set; }
        public string sigla_si { get; set; }
        public DateTime? dscdese { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
