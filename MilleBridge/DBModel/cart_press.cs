using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_press; property names are its column names.</summary>
    public class cart_press
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string p_max { get; set; }
        public string p_min { get; set; }
        public string p_terap { get; set; }
        public int? frequenza { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
