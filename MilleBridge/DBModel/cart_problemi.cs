using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_problemi; property names are its column names.</summary>
    public class cart_problemi
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string cp_code { get; set; }
        public string pb_code { get; set; }
        public string pr_descr { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
