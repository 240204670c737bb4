using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_mlocal; property names are its column names.</summary>
    public class cart_mlocal
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
