using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_accert; property names are its column names.</summary>
    public partial class cart_accert
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string ac_code { get; set; }
        public string ac_des { get; set; }
        public string ac_tipo { get; set; }
        public string ac_val { get; set; }
        public string ac_mem { get; set; }
        public string ac_out { get; set; }
        public string ac_nt_code { get; set; }
        public string ac_ese { get; set; }
        public string cod_ese { get; set; }
        public string stampato { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_richiesta { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
