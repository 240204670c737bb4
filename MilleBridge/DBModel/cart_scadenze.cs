using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_scadenze; property names are its column names.</summary>
    public class cart_scadenze
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string tabella { get; set; }
        public string descr { get; set; }
        public DateTime? data_scad { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
