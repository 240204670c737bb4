using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table autorizzazioni; property names are its column names.</summary>
    public class autorizzazioni
    {
        public string codice { get; set; }
        public string tipo { get; set; }
        public string minorenne { get; set; }
        public string attivata { get; set; }
        public string userid { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
