using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_pazpbl; property names are its column names.</summary>
    public partial class cart_pazpbl
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string cp_code { get; set; }
        public string cp_cod2 { get; set; }
        public string pb_code { get; set; }
        public string nome_pbl { get; set; }
        public string pb_status { get; set; }
        public string certezza { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_close { get; set; }
        public DateTime? data_registr { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
