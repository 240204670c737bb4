using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_registri; property names are its column names.</summary>
    public partial class cart_registri
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
