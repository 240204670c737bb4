using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_gero_camp; property names are its column names.</summary>
    public class cart_gero_camp
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
