using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_visite; property names are its column names.</summary>
    public class cart_visite
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string tipo { get; set; }
        public string ora { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
