using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_terap; property names are its column names.</summary>
    public class cart_terap
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string co_codifa { get; set; }
        public string co_des { get; set; }
        public string po_des { get; set; }
        public string te_c_flag { get; set; }
        public string te_fascia { get; set; }
        public string te_npezzi { get; set; }
        public string te_tipo { get; set; }
        public string te_tipo_o { get; set; }
        public string te_ese { get; set; }
        public string cod_ese { get; set; }
        public string stampato { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
