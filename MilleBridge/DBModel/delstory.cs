using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table delstory (deleted rows, for sync); property names are its column names.</summary>
    public class delstory
    {
        public string ds_id { get; set; }
        public string tabella { get; set; }
        public string codice { get; set; }
        public string riga_id { get; set; }
        public string userid { get; set; }
        public string accorpato_su { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
