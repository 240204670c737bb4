using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_virtual; property names are its column names.</summary>
    public class cart_virtual
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string virtual_id { get; set; }
        public string virtual_sub_id { get; set; }
        public string item_id { get; set; }
        public string valore { get; set; }
        public string ora { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
