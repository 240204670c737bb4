using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table user_opzioni; property names are its column names.</summary>
    public class user_opzioni
    {
        public string userid { get; set; }
        public string opzione { get; set; }
        public string valore { get; set; }
        public string chiave { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
